using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    //
    // Classe permettant de gérer un dialogue sous la forme d'une suite d'affichage via des CanvasDialogue
    // Une CanvasDialogue s'active dynamiquement via une GO "CanvasDialogue" dans la scène qui est rendue active
    // Il faut que le dialogue soit appelé depuis un GO qui fournit les données nécessaire (identifiantDialogue, identifiantSketch)
    //
    // Exemple CanvasDialogue_Texte représente le texte du message à afficher
    // Exemple CanvasDialogue_ButtonR1 représente le libellé d'un bouton
    // Exemple CanvasDialogue_ButtonR2 représente le libellé d'un bouton
    //
    public class GestionDialogue : PelvovanMainClass
    {
        // Indentifiant du dialogue à afficher
        public String identifiantDialogue;
        // identifiant du "sketch" à afficher
        // le "sketch" permet de voir si oui ou non les possibilités inclus dans le dialogue doivent être affiché
        public String identifiantSketch;

        // fichier configuration pour le dialogue
        public TextAsset fichierConfigurationDialogue;

        // Position dans le dialogue
        public int numeroEtape = -1;

        // si true affiche en console le contenu du fichier de configuration du dialogue
        public bool afficheContenuConfigurationDialogue;

        // Contient le texte du dialogue
        public GameObject canvasDialogue;
        // Contient l'origine de l'ouverture du diallogue (sert à rebasculer l'affichage sur l'élement d'origine)
        public GameObject origineOuvertureDialogue;

        // la liste des activites réalisée
        private List<String> listeActivites;

        // Si actif, peut être pris en compte à l'initialisation
        public Boolean isActif = true;

        /// <summary>
        /// Rows of the parsed dialogue CSV. Column 0 holds the lookup key; column 1 holds an
        /// instruction or a redirected dialogue id, and column 2 holds a sketch id.
        /// </summary>
        private String[,] configuration;

        //
        // Lancement des vérifications spécifiques à l'éditeur
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            // si pas actif on ne fait rien
            if (!isActif)
            {
                // Deactivating the GameObject stops Start and Update from running, so an inactive
                // dialogue never hides its canvas.
                gameObject.SetActive(false);
                return;
            }
        }

        //
        // Lancement des initialisations spécifiques
        protected override void InitialisationOnRuntime()
        {
            // si pas actif on ne fait rien
            if (!isActif)
            {
                // This returns before the configuration and the activity list are built. Later
                // calls to LanceDialogue or to a button would then reach null fields.
                gameObject.SetActive(false);
                return;
            }

            // lit le fichier de configuration du dialogue
            configuration = LecteurCSV.SplitCsvGrid(fichierConfigurationDialogue.text);

            // si demandé on affiche en console ce fichier
            if (afficheContenuConfigurationDialogue)
            {
                // This is only a debug dump of the parsed grid and has no effect on the dialogue.
                LecteurCSV.DebugOutputGrid(configuration);
            }

            // vas contenir la liste des activités réalisées
            listeActivites = new List<string>();
        }

        //
        // cache le canvas du dialogue au démarrage
        void Start()
        {
            // The canvas stays hidden until a dialogue step fills it.
            canvasDialogue.SetActive(false);
        }

        //
        // Fonction appelée lors du clique sur un button pour le dialogue
        //
        public void ProcedeClickButtonDialogue(TypeActionDialogue typeAction)
        {
            Debug.Log("type action : " + typeAction);
            
            // L'utilisateur veut fermer la boite de dialogue
            if (typeAction == TypeActionDialogue.FERMER)
            {
                // FERMER closes the dialogue without reading the configuration, so it works even
                // at step -1.
                Sortir();
                return;
            }

            // on prend les instructions de la case et de l'étape pour determiner l'action
            var strInstruction = GetInstruction(typeAction);

            // suivant 
            if (strInstruction == "suivant")
            {
                // Only the three instruction strings below are handled. Any other value, or a
                // missing row, leaves the dialogue unchanged.
                Suivant();
            }
            // quit
            else if (strInstruction == "quit")
            {
                Sortir();
            }
            // valide
            else if (strInstruction == "valideSketch")
            {
                // The sketch id comes from column 2 of the same row. It is recorded as done, so a
                // later LanceDialogue for that sketch follows the alternate path.
                var strNextSketch = GetIdentifiantSketch(typeAction);
                Debug.Log("valide le sketch");
                listeActivites.Add(strNextSketch);
                Sortir();
            }
        }


        //
        // Lancement du dialogue
        public void LanceDialogue()
        {
            // Both ids are required because every configuration key is built from them.
            if (identifiantDialogue == null || identifiantSketch == null)
            {
                Debug.LogError(new Exception("Paramètres pour l'enchainement non valides"), this);
                return;
            }

            // vérifie que l'activité existe
            if (listeActivites.Contains(identifiantSketch))
            {
                // test si bad
                var strBadDialogue = LecteurCSV.GetValeur(configuration, identifiantDialogue + "." + identifiantSketch, 1);
                // Columns 1 and 2 of the row "dialogue.sketch" give the dialogue and sketch to
                // switch to once this sketch is already done.
                var strBadActivity = LecteurCSV.GetValeur(configuration, identifiantDialogue + "." + identifiantSketch, 2);
                // The restart only happens when both columns exist. Otherwise nothing is shown for
                // an already completed sketch. If the redirect points back to another completed
                // sketch, the recursion does not stop.
                if (strBadDialogue != null && strBadActivity != null)
                {
                    // change le message               
                    identifiantDialogue = strBadDialogue;
                    // This switches to the redirected ids and relaunches with them.
                    identifiantSketch = strBadActivity;

                    // relance le dialogue
                    LanceDialogue();
                    return;
                }
            }
            // sinon on suit le chemin bon
            else
            {
                // When the sketch has not been done yet, the first step is shown. Step -1 becomes
                // 0.
                Suivant();
            }
        }

        //
        // lance le dialogue suivant au bon moment
        public void Suivant()
        {
            if (identifiantDialogue == null || identifiantSketch == null)
            {
                Debug.LogError(new Exception("Paramètres pour l'enchainement non valides"), this);
                return;
            }

            // numeroEtape starts at -1, so the first call displays step 0.
            numeroEtape = numeroEtape + 1;
            // This step does not make the canvas visible. canvasDialogue must already be active,
            // or GameObject.Find will not locate the texts inside it.
            TraitementInstruction();
        }

        private void TraitementInstruction()
        {
            // The key is "dialogue.step", for example "intro.0". The button keys add ".R1" or
            // ".R2", for example "intro.0.R1".
            var cle = identifiantDialogue + "." + numeroEtape;

            GestionDictionnaire dictionnaire = moteur.gestionDictionnaire;

            Debug.Log("CanvasDialogue_Texte => " + dictionnaire.get(cle));
            Debug.Log("CanvasDialogue_ButtonR1 => " + dictionnaire.get(cle + ".R1"));
            Debug.Log("CanvasDialogue_ButtonR2 => " + dictionnaire.get(cle + ".R2"));

            // These UI objects are found by name on every step, so the scene must contain exactly
            // these names in active objects.
            GameObject.Find("CanvasDialogue_Texte").GetComponent<Text>().text = TextUtil.AnalyseTag(dictionnaire.get(cle));
            TraitementButtonAction(TypeActionDialogue.R1);
            TraitementButtonAction(TypeActionDialogue.R2);
        }


        /// <summary>
        /// The label for R1 or R2 comes from "dialogue.step.R1" or "dialogue.step.R2". The enum
        /// name is added directly to the key and to the object name.
        /// </summary>
        private void TraitementButtonAction(TypeActionDialogue typeAction)
        {
            string strTexteBouton = moteur.gestionDictionnaire.get(identifiantDialogue + "." + numeroEtape + "." + typeAction);

            // The value "NA" marks a button that is not used at this step. A zero scale hides it
            // while keeping the GameObject active, so GameObject.Find can still locate it on later
            // steps.
            if (strTexteBouton == "NA")
            {
                GameObject.Find("CanvasDialogue_Button" + typeAction).transform.localScale = new Vector3(0, 0, 0);
                GameObject.Find("CanvasDialogue_Button" + typeAction).GetComponentInChildren<Text>().text = strTexteBouton;
            }
            else
            {
                GameObject.Find("CanvasDialogue_Button" + typeAction).transform.localScale = new Vector3(1, 1, 1);
                GameObject.Find("CanvasDialogue_Button" + typeAction).GetComponentInChildren<Text>().text = strTexteBouton;
            }
        }

        /// @brief La fonction permet la sortie du dialogue
        /// @fn public void Sortir()
        public void Sortir()
        {
            Debug.Log("Sortie de la boite de dialogue");

            // Only identifiantDialogue is cleared. Suivant then refuses to run until a new id is
            // set, while identifiantSketch keeps its old value.
            identifiantDialogue = null;
            // This resets the step so the next dialogue starts again at step 0.
            numeroEtape = -1;

            // The canvas is hidden through the engine's dialogue manager, not through this
            // instance's own field.
            moteur.gestionDialogue.canvasDialogue.SetActive(false);

            // prépare le retour
            if (origineOuvertureDialogue != null)
            {
                // This shows again the object that opened the dialogue.
                origineOuvertureDialogue.SetActive(true);
            }
        }

        //
        // Retourne l'instruction pour la case et l'étape en cours
        //
        private String GetInstruction(TypeActionDialogue typeAction)
        {
            // Column 1 of row "dialogue.step.R1" or "dialogue.step.R2" holds the instruction:
            // suivant, quit or valideSketch.
            return LecteurCSV.GetValeur(configuration, identifiantDialogue + "." + numeroEtape + "." + typeAction, 1);
        }

        private String GetIdentifiantSketch(TypeActionDialogue typeAction)
        {
            // Column 2 of the same row holds the sketch id that valideSketch records.
            return LecteurCSV.GetValeur(configuration, identifiantDialogue + "." + numeroEtape + "." + typeAction, 2);
        }

        //
        // liste des types de boutons utilisés dans la Canvas "Dialogue"
        //
        public enum TypeActionDialogue { R1, R2, FERMER }
    }
}
