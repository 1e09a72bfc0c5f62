using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    public class GameSettingAuto : PelvovanMainClass
    {
        public GameSetting.TypeElement typeElement;

        public GameSetting.NomElement nomElement;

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

        private void OnEnable()
        {
            // Without a game setting, the error is logged and nothing is displayed.
            if (gameSetting == null)
            {
                Debug.LogError(new Exception("GameSetting non trouvé dans GestionScene"), this);
                return;
            }

            // TEXT elements need a TextMeshProUGUI. Every other type is treated as an image and
            // needs an Image component.
            if (typeElement == GameSetting.TypeElement.TEXT)
            {
                gameObject.GetComponent<TextMeshProUGUI>().text = gameSetting.GetString(nomElement);
            }
            else
            {
                gameObject.GetComponent<Image>().sprite = gameSetting.imageExterne;
            }
        }
    }
}
