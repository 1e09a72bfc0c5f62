/*
 * Manages menu buttons and their panels, with one ElementMenu per animation option. Initialisation
 * shows each button only if animationParametrage reports its option active, closes the panels on
 * the runtime path, and gives this manager to each button's GPE_Animation_MenuAffichePanel. A
 * click on such a button then calls AfficheCachePanelMenu, which opens the matching panel and
 * closes the others.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    public class AnimationGestion_PanelMenu : PelvovanMainClass
    {
        public ElementMenu[] listeElementMenu;

        private void Initialisation(bool onRuntime)
        {
            if (listeElementMenu == null)
                return;
            foreach (ElementMenu item in listeElementMenu)
            {
                // Errors are caught for each entry separately, so an entry without goButton is
                // logged along with its item and the remaining entries still initialise.
                try
                {
                    item.isActive = animationParametrage.IsActif(item.optionAnimation);
                    if (item.isActive == false)
                        item.goButton.SetActive(false);
                    else
                        item.goButton.SetActive(true);

                    // Panels are closed only on the runtime path; the other initialisation leaves
                    // them as they are laid out in the scene.
                    if(onRuntime && item.goPanel != null)
                        item.goPanel.SetActive(false);

                    GPE_Animation_MenuAffichePanel invBtn = item.goButton.GetComponent<GPE_Animation_MenuAffichePanel>();
                    if (invBtn != null)
                        invBtn.animationGestion_PanelMenu = this;
                }
                catch (Exception exc)
                {
                    Debug.Log("ElementMenu : " + item);
                    Debug.LogError(exc, this);
                    
                }
            }
        }

        public void AfficheCachePanelMenu(AnimationParametrage.OptionAnimation optionAnimation)
        {
            foreach (ElementMenu item in listeElementMenu)
            {
                // Several entries with the same option would all open together.
                if (item != null && item.goPanel != null)
                    item.goPanel.SetActive(item.optionAnimation == optionAnimation);
            }
        }    

        #region proprietes
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            Initialisation(false);
        }
        protected override void InitialisationOnRuntime()
        {
            Initialisation(true);
        }
        #endregion proprietes

        [Serializable]
        public class ElementMenu
        {
            public AnimationParametrage.OptionAnimation optionAnimation;
            public GameObject goButton;
            public GameObject goPanel;

            [HideInInspector]
            public bool isActive;
        }
    }
}
