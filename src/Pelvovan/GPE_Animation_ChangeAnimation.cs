/*
 * Animation button that adds nothing to GPE_Animation; its initialisation and click handling only
 * call the base implementation.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Animation_ChangeAnimation : GPE_Animation
    {
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
        }
    }
}
