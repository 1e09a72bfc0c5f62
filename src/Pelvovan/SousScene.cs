/*
 * Holds the data for one sub-scene: a teleportation zone, its canvases, and a default ambiance
 * clip and skybox. Initialisation logs each missing canvas slot with its index. When the flag is
 * set and a game setting exists, it then replaces the defaults with any non-null clip or skybox
 * from that setting.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    /// <summary>
    /// Gestion d'attente ou de vérification d'état récurrent pour la scène
    /// La gestion d'attente est définit dans le script GestionScene
    /// </summary>
    public class SousScene : PelvovanMainClass
    {
        public GameObject zoneTeleportation;

        public GameObject[] canvas;

        [Header("Audio clip par défaut")]
        public AudioClip audioClipAmbiance;

        [Header("Skybox par défaut")]
        public Material skyBox;

        [Header("Indicateur d'utilisation, si possible, du paramétrage dans le GameSetting : audioClip, skybox")]
        public bool useParameterGameSetting;

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            // A null array logs a single error. An empty array passes without any error because
            // the loop never runs.
            if (canvas == null)
            {
                Debug.LogError(new Exception("Aucun canvas défini."), this);
            }
            else
            {
                for (int i = 0; i < canvas.Length; i++)
                {
                    if (canvas[i] == null)
                    {
                        // For example, an array of length 3 with slot 1 empty logs "Canvas n°1 non
                        // renseigné." and goes on to check slot 2.
                        Debug.LogError(new Exception("Canvas n°" + i + " non renseigné."), this);
                    }
                }
            }
            // Vérification du set du game setting
            if(useParameterGameSetting && gameSetting != null)
            {
                // Each value is replaced on its own. A null clip in the setting keeps the
                // inspector clip, while a non-null skybox still replaces the inspector skybox.
                if(gameSetting.audioClipAmbiance != null)
                {
                    audioClipAmbiance = gameSetting.audioClipAmbiance;
                }
                if(gameSetting.skyBox != null)
                {
                    skyBox = gameSetting.skyBox;
                }
            }
        }
    }
}
