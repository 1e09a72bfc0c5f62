using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Pelvovan
{
    //
    // Classe permettant de gérer l'affichage des messages de notification dans la HUD
    //
    public class GestionNotification : PelvovanMainClass
    {
        [Serializable]
        public class BoutonInformation
        {
            public GestionDictionnaire.TexteConditionnelLangue texteConditionnelLangue;
            public String codeRetour;
            public KeyCode keyCode;
        }

        // code retour si choix d'une touche par l'utilisateur lors d'un affichage de type formulaire
        [HideInInspector] public String codeRetour = "";

        public GameObject notification;
        public TextMeshProUGUI notificationText;
        public GameObject notificationBouton1;
        public GameObject notificationBouton2;

        /// <summary>
        /// This is the display time in seconds. It is waited in 0.1 s steps, which gives 20 ticks
        /// for 2 s.
        /// </summary>
        private readonly float dureeAffichage = 2f;

        /// <summary>
        /// Only one message or form is shown at a time. This flag blocks any new one until it is
        /// cleared.
        /// </summary>
        private bool messageEnCours;

        private BoutonInformation _boutonInformation1;

        private BoutonInformation _boutonInformation2;

        //
        // Lancement des vérifications spécifiques à l'éditeur
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            if (notification == null)
            {
                Debug.LogError(new Exception("Paramètre 'notification' non renseigné."), this);
            }

            if (notificationText == null)
            {
                Debug.LogError(new Exception("Paramètre 'notificationText' non renseigné."), this);
            }

            if (notificationBouton1 == null)
            {
                Debug.LogError(new Exception("Paramètre 'notificationBouton1' non renseigné."), this);
            }

            if (notificationBouton2 == null)
            {
                Debug.LogError(new Exception("Paramètre 'notificationBouton2' non renseigné."), this);
            }
        }

        //
        // Lancement des initialisations spécifiques
        protected override void InitialisationOnRuntime()
        {
            // initialisation du texte du top 1 pour réinitialisation l'affichage
            notificationText.text = "";

            // on fait sortir le texte des écrans
            notification.SetActive(false);
        }

        //
        // Update is called once per frame
        void Update()
        {
            // détetction du clique pour le formulaire
            if (messageEnCours)
            {
                // button 1 clické
                if (_boutonInformation1 != null && Input.GetKey(_boutonInformation1.keyCode))
                {
                    // The code is set only while the key is held. A form stays open until
                    // CacheFormulaire is called, and codeRetour keeps the last key pressed.
                    codeRetour = _boutonInformation1.codeRetour;
                    return;
                }

                // button 2 clické
                if (_boutonInformation2 != null && Input.GetKey(_boutonInformation2.keyCode))
                {
                    codeRetour = _boutonInformation2.codeRetour;
                    return;
                }
            }
        }

        //
        // La fonction permet d'afficher une notification dans le texte de notification pendant le temps voulu
        //
        public void AffichePendantUneDuree(GestionDictionnaire.TexteConditionnelLangue message)
        {
            AffichePendantUneDuree(message, Color.green);
        }

        public void AffichePendantUneDuree(GestionDictionnaire.TexteConditionnelLangue message, Color32 couleur)
        {
            StartCoroutine(CoroutineAffichePendantUneDuree(message, couleur));
        }

        // Sera utilisé pour afficher des informations en attente d'une intervention de l'utilisateur.
        // ATTENTION => seul un formulaire/message est autorisé en même temps
        //
        public Boolean AfficheFormulaire(GestionDictionnaire.TexteConditionnelLangue message, Color32 couleur,
            BoutonInformation boutonInformation1)
        {
            return AfficheFormulaire(message, couleur, boutonInformation1, null);
        }

        //
        // Permet d'afficher un formulaire avec les réponses possibles et leurs raccourcis
        // Si false => un formulaire est déja en court
        // Si true => on a la place
        //
        public Boolean AfficheFormulaire(GestionDictionnaire.TexteConditionnelLangue message, Color32 couleur,
            BoutonInformation boutonInformation1, BoutonInformation boutonInformation2)
        {
            // This returns false when a message or form is already shown. Timed messages also set
            // this flag.
            if (messageEnCours)
            {
                return false;
            }

            // A form needs at least the first button. The second button is optional.
            if (boutonInformation1 == null)
            {
                return false;
            }

            _boutonInformation1 = boutonInformation1;
            _boutonInformation2 = boutonInformation2;
            // The form is hidden while its contents are being rebuilt.
            notification.SetActive(false);

            messageEnCours = true;

            // on donne le bon texte en fonction de la langue
            notificationText.color = couleur;
            notificationText.text =
                TextUtil.AnalyseTag(message.GetTexte(moteur.gestionDictionnaire.langue));

            // initialisation du code retour
            codeRetour = null;

            // on attribut les bons textes et codes aux boutons
            InitialiseBouton(notificationBouton1, boutonInformation1);
            InitialiseBouton(notificationBouton2, boutonInformation2);

            // on fait surgir le formulaire
            notification.SetActive(true);

            return true;
        }

        //
        // cache n'importe quel type de message en cours
        //
        public void CacheFormulaire()
        {
            // This also clears messageEnCours and stops a timed message still waiting, so that its
            // end does not hide the next form.
            StopAllCoroutines();
            notificationText.text = "";
            messageEnCours = false;
            notification.SetActive(false);
        }

        // 
        // Affiche le message pendant la durée d'affichage puis le cache
        //
        private IEnumerator CoroutineAffichePendantUneDuree(GestionDictionnaire.TexteConditionnelLangue message,
            Color32 couleur)
        {
            // A timed message is dropped silently, not queued, when another one is showing.
            if (messageEnCours)
                yield break;

            Debug.Log("IEnumerator TraiteNouveauMessage");

            // The shortcuts are cleared so that Update cannot set a return code during a timed
            // message.
            _boutonInformation1 = null;
            _boutonInformation2 = null;
            notification.SetActive(true);

            messageEnCours = true;

            // on donne le bon texte en fonction de la langue
            notificationText.color = couleur;
            notificationText.text =
                TextUtil.AnalyseTag(message.GetTexte(moteur.gestionDictionnaire.langue));

            // initialisation du code retour
            codeRetour = null;

            // on attribut les bons textes et codes aux boutons
            InitialiseBouton(notificationBouton1, null);
            InitialiseBouton(notificationBouton2, null);

            Debug.Log("attente duree affichage");
            // attend la durée demandée
            for (var i = 0; i < dureeAffichage / 0.1f; i++)
            {
                // The loop runs dureeAffichage / 0.1 times, which is 20 iterations for 2 s. Each
                // WaitForSeconds depends on Time.timeScale.
                yield return new WaitForSeconds(0.1f);
            }

            notificationText.text = "";

            messageEnCours = false;
            notification.SetActive(false);
        }

        // Initialise le bouton passé en premier paramètre avec les informations reçues pour message, code retour et raccourci
        private void InitialiseBouton(GameObject goButton, BoutonInformation boutonInformation)
        {
            // The button stays hidden when it has no information, which is how the unused second
            // button disappears.
            goButton.SetActive(false);
            if (boutonInformation == null)
            {
                return;
            }

            GPE_Notification gpe = goButton.GetComponent<GPE_Notification>();
            if (gpe == null)
            {
                // After this error, the next line still dereferences gpe.
                Debug.LogError(new Exception("Erreur de configuration, GPE_Notification non trouvé"), this);
            }

            gpe.codeRetour = boutonInformation.codeRetour;
            gpe.raccourciKeyCode = boutonInformation.keyCode;

            gpe.UpdateTexteRaccourci();

            // texte UI - Unity
            if (goButton.GetComponentInChildren<Text>() != null)
            {
                // donne le bon texte en fonction de la langue
                goButton.GetComponentInChildren<Text>().text =
                    boutonInformation.texteConditionnelLangue.GetTexte(moteur.gestionDictionnaire
                        .langue);
            }
            // texte MeshPro
            else if (goButton.GetComponentInChildren<TextMeshProUGUI>() != null)
            {
                // donne le bon texte en fonction de la langue
                goButton.GetComponentInChildren<TextMeshProUGUI>().text =
                    boutonInformation.texteConditionnelLangue.GetTexte(moteur.gestionDictionnaire
                        .langue);
            }

            goButton.SetActive(true);
        }
    }
}
