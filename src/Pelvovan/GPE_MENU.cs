/*
 * Base for menu buttons. It caches moteur.gestionMenu during runtime initialisation, and
 * subclasses use that cache when clicked, so runtime initialisation must run before any click.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_MENU : GPE
    {
        protected GestionMenu gestionMenu;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        protected override void InitialisationOnRuntime()
        {
            base.InitialisationOnRuntime();
            gestionMenu = moteur.gestionMenu;
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
        }
    }
}
