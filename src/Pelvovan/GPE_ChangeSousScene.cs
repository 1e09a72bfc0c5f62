/*
 * On click, switches with a fade to sub-scene numeroSousScene. It passes emplacementContextuelTP,
 * which may be null, and always MenuActif.CREDIT.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_ChangeSousScene : GPE
    {
        public int numeroSousScene = 0;
        public GameObject emplacementContextuelTP;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            moteur.gestionScene.BasculeSurSousSceneAvecFondu(
                numeroSousScene, emplacementContextuelTP, GestionMenu.MenuActif.CREDIT);
        }
    }
}
