/*
 * Forces a controller type. It stores the type on moteur.vrConfiguration, saves it to PlayerPrefs,
 * re-applies the player configuration, and redisplays the MODEFORCE menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_MENU_ChangeModeForce : GPE_MENU
    {
        public VRConfiguration.TypeControleur typeControleurForce;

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
            moteur.vrConfiguration.typeControleurForce = typeControleurForce;
            // Saved as the enum member's name, so reading it back needs a parse by name.
            PlayerPrefs.SetString("typeControleurForce", typeControleurForce.ToString());
            moteur.gestionScene.UpdateCurrentPlayerConfiguration();
            gestionMenu.AfficheMenu(GestionMenu.MenuActif.MODEFORCE);
        }
    }
}
