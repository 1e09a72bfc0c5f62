/*
 * On click, shows the menu page chosen in menuActif, CREDIT by default, through the gestionMenu
 * cached by GPE_MENU.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_MENU_ChangePageAffichee : GPE_MENU
    {
        public GestionMenu.MenuActif menuActif = GestionMenu.MenuActif.CREDIT;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        protected override void InitialisationOnRuntime()
        {
            base.InitialisationOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            gestionMenu.AfficheMenu(menuActif);
        }
    }
}
