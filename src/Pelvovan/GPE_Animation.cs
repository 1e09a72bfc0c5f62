/*
 * Base for the animation buttons: it sets couroutineDoClickActivee after the GPE initialisation
 * and otherwise passes clicks on to GPE.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Animation : GPE
    {
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
            couroutineDoClickActivee = true;
        }
        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
        }
    }
}
