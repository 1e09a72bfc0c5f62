/*
 * Acts as the central hub that keeps scene references to the dictionary, dialogue, scene,
 * notification, menu and VR managers and to two audio sources. At initialisation it checks that
 * each of these was assigned. A failed check only writes an error to Unity's console and does not
 * stop initialisation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    /// <summary>
    /// 2021-07-08
    /// Gestion de pause et en cours d'exécution d'un scenario
    /// </summary>
    public class Moteur : PelvovanMainClass
    {
        /// <summary>
        /// These are public and never set in this class, so they must be assigned in the inspector
        /// before initialisation runs.
        /// </summary>
        public GestionDictionnaire gestionDictionnaire;
        public GestionDialogue gestionDialogue;
        public GestionScene gestionScene;
        public VRConfiguration vrConfiguration;

        public GestionNotification gestionNotification;

        public AudioSource audioSourceUI;
        public AudioSource audioSourceAmbiance;

        public GestionMenu gestionMenu;

        /// <summary>
        /// Une fois par chargement de page dans un build ou sur chaque edition
        /// </summary>
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            // Each field is tested on its own rather than returning at the first failure, so one
            // pass reports every unassigned reference. Passing this as context lets the console
            // entry select the component.
            if (gestionDictionnaire == null)
            {
                Debug.LogError(new Exception("Script gestionDictionnaire manquant."), this);
            }
            if (gestionDialogue == null)
            {
                Debug.LogError(new Exception("Script gestionDialogue manquant."), this);
            }
            if (gestionScene == null)
            {
                Debug.LogError(new Exception("Script gestionScene manquant.") , this);
            }
            if (gestionNotification == null)
            {
                Debug.LogError(new Exception("Script gestionNotification manquant."), this);
            }
            if (vrConfiguration == null)
            {
                Debug.LogError(new Exception("Script vrConfiguration manquant."), this);
            }
            if (audioSourceUI == null)
            {
                Debug.LogError(new Exception("Script audioSourceUI manquant."), this);
            }
            if (audioSourceAmbiance == null)
            {
                Debug.LogError(new Exception("Script audioSourceAmbiance manquant."), this);
            }
            if (gestionMenu == null)
            {
                Debug.LogError(new Exception("Script gestionMenu manquant."), this);
            }
            // gameSetting and animationParametrage are not declared here; they are inherited and
            // checked alongside the local fields.
            if(gameSetting == null)
            {
                // No context object is passed, so this console entry does not point back to the
                // component.
                Debug.LogError(new Exception("Script GameSetting manquant.") );
            }
            if (animationParametrage == null)
            {
                Debug.LogError(new Exception("Script animationParametrage manquant.") );
            }
        }
    }
}
