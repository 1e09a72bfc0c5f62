/*
 * Menu button that, when clicked, asks its AnimationGestion_PanelMenu to open the panel for
 * optionAnimation and close the others.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Animation_MenuAffichePanel : GPE_Animation
    {
        public AnimationParametrage.OptionAnimation optionAnimation;

        [HideInInspector]
        public AnimationGestion_PanelMenu animationGestion_PanelMenu;

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }
        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            animationGestion_PanelMenu.AfficheCachePanelMenu(optionAnimation);
        }
    }
}
