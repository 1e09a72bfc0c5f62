/*
 * Sets the language through gestionDictionnaire, then reloads the current sub-scene so the
 * elements it reloads take on the new language.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_ChangeLangue : GPE
    {
        public GestionDictionnaire.Langue langue;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData); 
            moteur.gestionDictionnaire.setLangue(langue);
            moteur.gestionScene.RechargeSousSceneEnCours();
        }
    }
}
