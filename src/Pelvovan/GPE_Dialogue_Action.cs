/*
 * Dialogue button that passes its typeActionDialogue, FERMER by default, to
 * gestionDialogue.ProcedeClickButtonDialogue. Both initialisation overrides only call the base.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Dialogue_Action : GPE
    {
        public GestionDialogue.TypeActionDialogue typeActionDialogue = GestionDialogue.TypeActionDialogue.FERMER;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        override protected void InitialisationOnRuntime()
        {
            base.InitialisationOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            moteur.gestionDialogue.ProcedeClickButtonDialogue(typeActionDialogue);
        }
    }
}
