/*
 * Sets the keyboard layout, then reloads the current sub-scene so its content picks up the change.
 * FPSMovementController reads this layout on every physics step.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_ChangeClavier : GPE
    {
        public GestionDictionnaire.Clavier clavier;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData); 
            moteur.gestionDictionnaire.setClavier(clavier);
            moteur.gestionScene.RechargeSousSceneEnCours();
        }        
    }
}
