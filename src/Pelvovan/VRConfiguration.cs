using System;
using UnityEngine;

namespace Pelvovan
{
    /// <summary>
    /// 2024-12-09
    /// Scrip de gestion des contrôleurs VR
    /// Va permettre de détecter si le jeu est controllé en VR ou non
    /// Change aussi l'état actif des différents contrôleurs en fonction du type de contrôleur
    /// Si on choisit pour les options le type de contrôleur 'auto', la validité du contrôleur VR sera testé
    /// Le type XR impose le changement d'état actif des contrôleurs XR et le type FPS ceux de contrôleurs FPS
    /// </summary>
    public class VRConfiguration : PelvovanMainClass
    {
        // Type de contrôleur XR ou autre ?
        // Variable utilisé pour la gestion de clic XR
        private int detectionClickXR = 0;

        /// <summary>
        /// typeControleurForce is the value edited in the menu and saved. typeControleurEnCours is
        /// the mode in use. typeControleurParDefaut is a copy of the mode taken at runtime start.
        /// </summary>
        [HideInInspector]
        public TypeControleur typeControleurForce;
        [HideInInspector]
        public TypeControleur typeControleurEnCours;
        [HideInInspector]
        public TypeControleur typeControleurParDefaut;

        public XRInputController leftController;
        public XRInputController rightController;

        public GameObject leftHand;

        /// <summary>
        /// Missing references are only logged; IsVRDevicesOk and GetTypeErreurXR handle them as
        /// invalid controllers.
        /// </summary>
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            if (leftController == null)
            {
                Debug.LogError(new Exception("leftController manquant."), this);
            }
            if (rightController == null)
            {
                Debug.LogError(new Exception("rightController manquant."), this);
            }

            if (leftHand == null)
            {
                Debug.LogError(new Exception("leftHand manquant."), this);
            }
        }

        /// <summary>
        /// Vérifie que les différents devices sont bien détectés
        /// C'est nécessaire au moteur pour passer en mode VR ou non.
        /// </summary>
        /// <returns></returns>
        public bool IsVRDevicesOk()
        {
            // Vérification du paramétrage pour le contrôleur gauche
            if (leftController != null)
            {
                // Returns true only when both controllers are assigned and both devices are valid.
                // The left controller is checked first, so a failure there returns false without
                // reading the right one.
                if (leftController.device.isValid)
                {
                    // Vérification du paramétrage pour le contrôleur droit
                    if (rightController != null)
                    {
                        return rightController.device.isValid;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each missing or invalid controller adds one line to both texts, right before left. When
        /// both are valid, only the header and the closing request remain.
        /// </summary>
        public GestionDictionnaire.TexteConditionnelLangue GetTypeErreurXR() {

            // Affichage de l'erreur en cas de soucis de validité des devices
            string messageErreurFr = "ATTENTION ![n][n]Set VR non valide !";
            string messageErreurEn = "ATTENTION ![n][n]Invalid VR set !";

            if (rightController == null || !rightController.device.isValid)
            {
                messageErreurFr += "[n]Contrôleur droit non trouvé/valide";
                messageErreurEn += "[n]Right controller not found";
            }

            if (leftController == null || !leftController.device.isValid)
            {
                messageErreurFr += "[n]Contrôleur gauche non trouvé/valide";
                messageErreurEn += "[n]Left controller not found";
            }

            messageErreurFr += "[n][n]Veuillez allumer vos contrôleurs avant de lancer le jeu svp.";
            messageErreurEn += "[n][n]Please turn on your controllers before launching the game.";
            return new GestionDictionnaire.TexteConditionnelLangue(messageErreurFr, messageErreurEn);
        }

        /// <summary>
        /// La détection des devices est réalisée après l'initialisation des scripts.
        /// Mais les scripts peuvent utiliser le devices avant que son actif :
        /// Le script XRGrabInteractableAdvanced utilise la fonction OnSelectEnter dès le lancement...
        /// Il va donc utiliser le typeControleurParDefaut si non défini comme il faut.
        /// </summary>
        protected override void InitialisationOnRuntime()
        {
            // This copy is taken once, so later switches of typeControleurEnCours, for example by
            // AddActionXR, do not change the default shown in the menu.
            typeControleurParDefaut = typeControleurEnCours;
            typeControleurForce = GetTypeControleurFromPlayerPrefs("typeControleurForce", typeControleurForce);
        }

        /// <summary>
        /// Gère les chaines de caractère possible pour typeControleur
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public TypeControleur GetTypeControleurFromPlayerPrefs(string key, TypeControleur defaultValue)
        {
            // A missing key, a null value or an empty string all give defaultValue. Text that is
            // not a type name also falls back to defaultValue inside GetTypeControleur.
            if (!PlayerPrefs.HasKey(key))
            {
                return defaultValue;
            }

            string valeur = PlayerPrefs.GetString(key);
            if (valeur == null || valeur.Equals(""))
            {
                return defaultValue;
            }

            return GetTypeControleur(valeur, defaultValue);
        }

        /// <summary>
        /// Convertie la chaine de caractère de valeur en un type de contrôleur
        /// </summary>
        /// <param name="valeur"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public TypeControleur GetTypeControleur(string valeur, TypeControleur defaultValue)
        {
            // valeur must not be null. The match is exact and case-sensitive: "XR" matches, while
            // "xr" or " XR" returns defaultValue.
            foreach (TypeControleur typeControl in Enum.GetValues(typeof(TypeControleur)))
            {
                if (valeur.Equals(typeControl.ToString()))
                {
                    return typeControl;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Vérifie du contrôleur en cours est de type auto ou XR
        /// </summary>
        /// <returns></returns>
        public bool IsAutoOrXR()
        {
            // AUTO counts for both checks, so in auto mode IsAutoOrXR and IsAutoOrFPS both return
            // true.
            return typeControleurEnCours == TypeControleur.AUTO
                || typeControleurEnCours == TypeControleur.XR;
        }

        /// <summary>
        /// Vérifie du contrôleur en cours est de type auto ou FPS
        /// </summary>
        /// <returns></returns>
        public bool IsAutoOrFPS()
        {
            return typeControleurEnCours == TypeControleur.AUTO
                || typeControleurEnCours == TypeControleur.FPS;
        }

        /// <summary>
        /// Le joueur a réalisé une action avec un contrôleur XR, on le signal pour le cas automatique
        /// </summary>
        public void AddActionXR()
        {
            // The counter is incremented on every call, including after the switch to XR.
            detectionClickXR++;

            // Si le jeu passe en VR, on doit recharger la sous scène pour afficher le bon canvas associé
            if (typeControleurEnCours == TypeControleur.XR)
            {
                // Already in XR, so the sub-scene reload happens only on the first switch.
                return;
            }

            // This class only switches toward XR; nothing here switches back to FPS or AUTO.
            // moteur.gestionScene must be assigned.
            typeControleurEnCours = TypeControleur.XR;
            // Vérification de l'état de la sous scène pour vérifier si besoin de refaire une initialisation

            // Si on est dans le cas du canvas A alors on recharge le canvas
            if (moteur.gestionScene.numSousSceneEnCours == 0)
            {
                // Only sub-scene 0 is reloaded, so its canvas matches the new mode; other
                // sub-scenes keep their current state.
                moteur.gestionScene.RechargeSousSceneEnCours();
            }
        }

        #region Gestion du menu de paramétrage du jeu

        /// <summary>
        /// Type pour les contrôleurs
        /// Le type auto gère automatiquement le changement de contrôleurs sur une action de clic ou de mouvement
        /// </summary>
        [HideInInspector]
        public enum TypeControleur
        {
            /// <summary>
            /// The member names are saved as text in PlayerPrefs, so renaming one makes previously
            /// saved values fall back to the default.
            /// </summary>
            AUTO, XR, FPS
        }

        [HideInInspector]
        public enum TypeListe
        {
            NA, Controleur, ButtonAction, TypeControleur
        }

        [HideInInspector]
        public enum TypeOperation
        {
            NA, Selection, Deplacement, MoveUp, MoveDown
        }

        /// <summary>
        /// Retourne la valeur associé
        /// </summary>
        /// <param name="controleur"></param>
        /// <param name="typeListe"></param>
        /// <returns></returns>
        public string GetElementValue(TypeControleur controleur, TypeListe typeListe, TypeOperation typeOperation)
        {
            // Only the TypeControleur list has a value; every other list returns "NA".
            if (typeListe == TypeListe.TypeControleur)
            {
                return typeControleurForce.ToString();
            }
            return "NA";
        }

        public string GetElementValueDefault(TypeControleur controleur, TypeListe typeListe, TypeOperation typeOperation)
        {
            if (typeListe == TypeListe.TypeControleur)
            {
                // Returns the copy taken at runtime start, not the saved option.
                return typeControleurParDefaut.ToString();
            }
            return "NA";
        }

        /// <summary>
        /// Retourne la liste des valeurs autorisées pour la liste cliqué
        /// </summary>
        /// <param name="controleur"></param>
        /// <param name="typeListe"></param>
        /// <returns></returns>
        public string[] GetList(TypeControleur controleur, TypeListe typeListe, TypeOperation typeOperation)
        {
            if (typeListe == TypeListe.TypeControleur)
            {
                // Names are returned in value order, which here gives AUTO, XR, FPS.
                return Enum.GetNames(typeof(TypeControleur));
            }

            // Other lists get an empty array, never null.
            return new string[0];
        }

        /// <summary>
        /// Mise à jour de la valeur 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="controleur"></param>
        /// <param name="typeListe"></param>
        public void UpdateElementValue(string value, TypeControleur controleur, TypeListe typeListe, TypeOperation typeOperation)
        {
            if (typeListe == TypeListe.TypeControleur)
            {
                // Passing the current value as the fallback means text that is not a type name
                // leaves the forced type unchanged.
                typeControleurForce = GetTypeControleur(value, typeControleurForce);
            }
        }

        /// <summary>
        /// Permet de mettre à jour la valeur dans le PlayerPref après l'édition dans le menu du jeu
        /// </summary>
        /// <param name="controleur"></param>
        /// <param name="typeListe"></param>
        public void UpdatePlayerPref(TypeControleur controleur, TypeListe typeListe, TypeOperation typeOperation)
        {
            if (typeListe == TypeListe.TypeControleur)
            {
                // Stored under the key "typeControleurForce". PlayerPrefs writes it to disk on
                // PlayerPrefs.Save or when the application quits.
                PlayerPrefs.SetString("typeControleurForce", typeControleurForce.ToString());
            }
        }
        #endregion
    }
}
