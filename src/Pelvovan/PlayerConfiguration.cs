/*
 * Switches the player rig on or off as one unit. The player object, the objects of both cameras
 * and the audio listener all follow the same flag through one private method. A debug string lists
 * the four references.
 */
using System;
using UnityEngine;

/// <summary>
/// 2023-02-15
/// Objet d'activation ou de désactivation du player unique VR ou non.
/// Objet à utiliser dans les scènes seulement.
/// </summary>
namespace Pelvovan
{
    public class PlayerConfiguration : MonoBehaviour
    {
        public GameObject goPlayer;
        public Camera cameraForCanvas;
        public Camera cameraMain;
        public AudioListener audioListener;

        public void Desactive()
        {
            ChangeEtatActif(false);
        }

        public void Active()
        {
            ChangeEtatActif(true);
        }

        /// <summary>
        /// Both public entry points go through here, so the four references always receive the same
        /// state.
        /// </summary>
        private void ChangeEtatActif(bool isActif)
        {
            goPlayer.SetActive(isActif);
            cameraForCanvas.gameObject.SetActive(isActif);
            cameraMain.gameObject.SetActive(isActif);
            // Only the listener component is toggled, so its GameObject keeps its active state.
            audioListener.enabled = isActif;
        }

        public string ToCompleteString()
        {
            // Starts empty so that the catch can append its message after whatever parts were
            // already built.
            string affichage = "";
            try
            {
                affichage += "goPlayer : [" + goPlayer + "], ";
                affichage += "cameraForCanvas : [" + cameraForCanvas + "], ";
                affichage += "cameraMain : [" + cameraMain + "], ";
                affichage += "audioListener : [" + audioListener + "]";
            }
            catch (Exception e)
            {
                Debug.LogError(e, this);
                // The result still shows the fields read before the failure, followed by the
                // exception text.
                affichage += "Erreur à l'extraction d'information : " + e.Message;
            }

            return affichage;
        }
    }
}
