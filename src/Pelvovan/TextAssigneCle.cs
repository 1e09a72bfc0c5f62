using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    //
    // Affichage du text en fonction de la clé en cours
    //
    public class TextAssigneCle : PelvovanMainClass
    {
        // la clé à retourner via dictionnaire
        public String cle;

        /// <summary>
        /// The text is refreshed only when the object is enabled. A language change does not update
        /// a label that is already showing.
        /// </summary>
        public void OnEnable()
        {
            // A null key leaves the text untouched. An unknown key shows the dictionary's "not
            // found" placeholder.
            if (cle != null)
            {
                // texte UI - Unity
                if (gameObject.GetComponent<Text>() != null)
                {
                    // The component is picked in this order: UI Text, then TextMeshPro, then
                    // TextMeshProUGUI. Only the first one present is filled.
                    gameObject.GetComponent<Text>().text = moteur.gestionDictionnaire.get(cle);
                }
                // Mesh Pro
                else if (gameObject.GetComponent<TextMeshPro>())
                {
                    gameObject.GetComponent<TextMeshPro>().text = moteur.gestionDictionnaire.get(cle);
                }
                // texte Mesh Pro GUI
                else if (gameObject.GetComponent<TextMeshProUGUI>())
                {
                    gameObject.GetComponent<TextMeshProUGUI>().text = moteur.gestionDictionnaire.get(cle);
                }
            }
        }

        //
        // Lancement des vérifications spécifiques à l'éditeur
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
        }

        //
        // Lancement des initialisations spécifiques
        protected override void InitialisationOnRuntime()
        {
        }
    }
}
