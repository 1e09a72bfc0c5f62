using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    //
    // Affichage du text en fonction de la langue en cours en mode static (pas de lecture dans le dictionnaire)
    //
    public class TextAssigneSuivantLangueEnCours : PelvovanMainClass
    {
        // le texte à retourner en français
        public String texteFrancais;

        // le texte à retourner en anglais
        public String texteAnglais;

        void RemplitLangueVide()
        {
            // The fallback is French when it is set, otherwise English, otherwise an empty string.
            String texteDefaut =
                texteFrancais != null && !texteFrancais.Equals("") ? texteFrancais :
                (texteAnglais != null && !texteAnglais.Equals("") ? texteAnglais : "");

            // An empty language field takes the other language's text, so both are always non-null
            // after Awake.
            texteFrancais = (texteFrancais == null || texteFrancais.Equals("")) ? texteDefaut : texteFrancais;
            texteAnglais = (texteAnglais == null || texteAnglais.Equals("")) ? texteDefaut : texteAnglais;
        }

        public void OnEnable()
        {
            if (moteur.gestionDictionnaire.langue == GestionDictionnaire.Langue.Fr)
            {
                SetText(texteFrancais);
            }
            else
            {
                SetText(texteAnglais);
            }
        }

        /// <summary>
        /// Only the first text component found is filled, in the order UI Text, TextMeshPro,
        /// TextMeshProUGUI.
        /// </summary>
        private void SetText(String texte)
        {
            if (gameObject.GetComponent<Text>() != null)
            {
                gameObject.GetComponent<Text>().text = TextUtil.AnalyseTag(texte);
            }
            else if (gameObject.GetComponent<TextMeshPro>())
            {
                gameObject.GetComponent<TextMeshPro>().text = TextUtil.AnalyseTag(texte);
            }
            // texte Mesh Pro GUI
            else if (gameObject.GetComponent<TextMeshProUGUI>())
            {
                gameObject.GetComponent<TextMeshProUGUI>().text = TextUtil.AnalyseTag(texte);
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
            RemplitLangueVide();
        }
    }
}
