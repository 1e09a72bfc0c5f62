/*
 * Shows the current keyboard layout, after a prefix in the active language, on whichever text
 * component the object carries.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    //
    // Affiche le texte "clavier en cours : xxxxx"
    //
    public class TextGetKeyboard : PelvovanMainClass
    {
        /// <summary>
        /// The text is only set when the object is enabled, so a layout change shows after it is
        /// re-enabled.
        /// </summary>
        public void OnEnable()
        {
            String strClavier = moteur.gestionDictionnaire.clavier.ToString();

            // The prefix is a fixed two-language text, not a dictionary key; with language En and
            // layout QWERTY, the English prefix is followed by QWERTY.
            strClavier = new GestionDictionnaire.TexteConditionnelLangue("Clavier en cours : ", "Current keyboard : ")
                             .GetTexte(moteur.gestionDictionnaire.langue)
                         + strClavier;

            // texte UI - Unity
            if (gameObject.GetComponent<Text>() != null)
            {
                // Only the first component found, in the order Text, TextMeshPro, TextMeshProUGUI,
                // is filled; with none of them, nothing is shown.
                gameObject.GetComponent<Text>().text = strClavier;
            }
            // Pour Mesh Pro
            else if (gameObject.GetComponent<TextMeshPro>())
            {
                gameObject.GetComponent<TextMeshPro>().text = strClavier;
            }
            // texte Mesh Pro GUI
            else if (gameObject.GetComponent<TextMeshProUGUI>())
            {
                gameObject.GetComponent<TextMeshProUGUI>().text = strClavier;
            }
        }
    }
}
