using System;
using UnityEngine;

namespace Pelvovan
{
    /// <summary>
    /// This keeps a UI panel sized and positioned relative to its parent every frame, in desktop
    /// mode or VR mode.
    /// </summary>
    public class SousPanelAutoTransform : PelvovanMainClass
    {
        #region enums

        public enum AlignementX
        {
            INITIAL,
            GAUCHE,
            CENTRE,
            DROITE
        }
        
        public enum AlignementY
        {
            INITIAL,
            HAUT,
            CENTRE,
            BAS
        }

        public enum ResizeType
        {
            INITIAL,
            FULLSCREEN,
            SCALE_SUIVANT_PARENT
        }

        #endregion


        #region variables

        // ---------------------------------------------------------------------------------------------------------------------
        // PARAMETRES AUTOMATIQUEMENT MIS A JOUR 
        // ---------------------------------------------------------------------------------------------------------------------
        [Header("PARAMETRES AUTOMATIQUEMENT MIS A JOUR")]
        [Header("---------------------------------------------------------------------------------------------------------------------")]
        public SousPanelAutoTransform.Information self;
        public SousPanelAutoTransform.Information parent;
        private RectTransform rectTransform;  // le rectTransform du panel
        
        
        // ---------------------------------------------------------------------------------------------------------------------
        // PARAMETRES ACTIVATION CONTEXTUELLE
        // ---------------------------------------------------------------------------------------------------------------------
        [Header("PARAMETRES ACTIVATION CONTEXTUELLE")]
        [Header("---------------------------------------------------------------------------------------------------------------------")]
        public Boolean activeInFPS = true;
        public Boolean activeInXR = true;

        // ---------------------------------------------------------------------------------------------------------------------
        // PARAMETRES POUR AUTO POSITION
        // ---------------------------------------------------------------------------------------------------------------------
        [Header("PARAMETRES POUR AUTO POSITION")]
        [Header("---------------------------------------------------------------------------------------------------------------------")]
        public bool autoPositionActif;

        public AlignementX alignementX = AlignementX.CENTRE;
        public AlignementY alignementY = AlignementY.CENTRE;
        /// <summary>
        /// This is the margin from the parent edge, in local units, used by the edge alignments
        /// only.
        /// </summary>
        public Vector2 espacement = new Vector2(0.5f, 0.5f);

        // ---------------------------------------------------------------------------------------------------------------------
        // PARAMETRES POUR AUTO SIZE
        // ---------------------------------------------------------------------------------------------------------------------
        [Header("PARAMETRES POUR AUTO SIZE")]
        [Header("---------------------------------------------------------------------------------------------------------------------")]
        public bool autoSizeActif;
        public ResizeType resizeType;
        [Header("[à renseigner si SCALE_SUIVANT_PARENT]")]

        public Vector2 scale = new Vector2(1f, 1f);

        #endregion
        
        /// <summary>
        /// Snapshots the initial size and forces centre anchors on both the panel and its parent.
        /// This must run before INITIAL resizing means anything.
        /// </summary>
        protected void EditorInitialisation()
        {
            self.EditorInitialisation();
            parent.EditorInitialisation();
        }
        
        protected void UpdateValeursActuelles()
        {
            self.UpdateValeursActuelles();
            parent.UpdateValeursActuelles();
        }

        #region mécaniques unity
        
        /// Information sur le GO en cours et son parent
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            if (moteur == null)
            {
                Debug.LogError(new Exception("Script moteur manquant."), this);
            }
            else if (moteur.gestionScene == null)
            {
                Debug.LogError(new Exception("Script moteur.gestionScene manquant."), this);
            }

            rectTransform = GetComponent<RectTransform>();

            if (self.go == null)
            {
                // This keeps the serialized Information when it is already linked, so initialScale
                // and initialSizeDelta survive. It is rebuilt only when unset.
                self = new Information(gameObject);
                self.EditorInitialisation();
            }

            if (parent.go == null)
            {
                // A panel with no parent throws here.
                parent = new Information(transform.parent.gameObject);
                parent.EditorInitialisation();
            }

            UpdateValeursActuelles();
        }

        /// Calcul les besoins de transformation pour ce sous panel
        protected void Update()
        {
            // si pas actif en fps et que la VR n'est pas active => on ne fait pas le check
            if ((activeInFPS && !moteur.gestionScene.isVRActive) || (activeInXR && moteur.gestionScene.isVRActive))
            {
                // The transform runs only when the current mode, desktop or VR, matches one of the
                // activation flags.
                DoTransformation();
            }
        }

        protected void DoTransformation()
        {
            // verifie si des calculs de transformations sont demandés
            if (autoSizeActif || autoPositionActif)
            {
                // Sizes are refreshed before computing, so the position uses the current parent
                // size.
                UpdateValeursActuelles();

                if (autoSizeActif)
                {
                    // The size is applied first because the position depends on the panel's new
                    // size and scale.
                    DoAutoSize();
                }

                if (autoPositionActif)
                {
                    DoAutoPosition();
                }
            }
        }

        protected override void InitialisationOnRuntime()
        {
        }

        #endregion

        /// Renseigne une position automatique en X et Y
        /// Si autoPositionActif !
        private void DoAutoPosition()
        {
            // Récupère la position courante locale Vector2
            Vector2 currentPosition = transform.localPosition;

            // Position horizontale, verticale d'un écran actuel
            Vector2 smallPanelXYLoc = (parent.sizeDelta - self.sizeDelta * (Vector2)self.scale) / 2;

            // position X et Y souhaitée
            float x, y = 1;

            // Alignement au cetre de X " "
            if (alignementX == AlignementX.CENTRE)
            {
                x = 0;
            }
            // Alignement sur la gauche de X " "
            else if (alignementX == AlignementX.GAUCHE)
            {
                // This assumes the centred pivot and anchors set in EditorInitialisation.
                x = -smallPanelXYLoc.x + espacement.x;
            }
            // Alignement sur la droite de X " "
            else if (alignementX == AlignementX.DROITE)
            {
                x = smallPanelXYLoc.x - espacement.x;
            }
            // Alignement Initial de X (on conserve la valeur X actuelle)
            else
            {
                x = currentPosition.x;
            }

            // Alignement au centre de Y " "
            if (alignementY == AlignementY.CENTRE)
            {
                // aucun recalcul nécessaire
                y = 0;
            }
            // Alignement en haut de Y " "
            else if (alignementY == AlignementY.HAUT)
            {
                y = smallPanelXYLoc.y - espacement.y;
            }
            // Alignement en bas de Y " "
            else if (alignementY == AlignementY.BAS)
            {
                y = -smallPanelXYLoc.y + espacement.y;
            }
            // Alignement Initial de Y (on conserve la valeur Y actuelle)
            else
            {
                y = currentPosition.y;
            }

            currentPosition = new Vector2(x, y);

            transform.localPosition = currentPosition;

            // On met à jour les valeurs actuelles
            UpdateValeursActuelles();
        }
        
        /// Si autoSizeActif !
        private void DoAutoSize()
        {
            // RÉINITIALISER TO DEFAULT
            if (resizeType == ResizeType.INITIAL)
            {
                // This restores the scale and size recorded in EditorInitialisation.
                gameObject.transform.localScale = self.initialScale;
                rectTransform.sizeDelta = self.initialSizeDelta;
            } 
            
            // S'ADAPTER A LA TAILLE DU PARENT (FULLSCREEN)
            else if (resizeType == ResizeType.FULLSCREEN)
            {
                gameObject.transform.localScale = self.initialScale;
                // The panel takes the parent's size at its initial scale.
                rectTransform.sizeDelta = parent.rectTransform.sizeDelta;
            }
            
            // SCALE SUIVANT PARENT
            else if (resizeType == ResizeType.SCALE_SUIVANT_PARENT)
            {
                // The scale applies only to x and y. z stays at 1.
                gameObject.transform.localScale = new Vector3(1 * scale.x, 1 * scale.y, 1);
                // The size matches the parent, so the visible size is the parent size times scale.
                rectTransform.sizeDelta = parent.sizeDelta;
            }

            // On met à jour les valeurs actuelles
            UpdateValeursActuelles();
        }

        [System.Serializable]
        public class Information
        {
            public RectTransform rectTransform; // le rectTransform
            public Vector3 initialScale; // les données d'initialisation
            public Vector2 initialSizeDelta;
            public Vector3 scale; // la taille actuelle
            public Vector2 sizeDelta;
            public GameObject go; // le GameObject concerné

            public Information(GameObject _go)
            {
                go = _go;
                rectTransform = go.GetComponent<RectTransform>();
            }

            public void EditorInitialisation()
            {
                initialScale = go.transform.localScale;
                initialSizeDelta = rectTransform.sizeDelta;

                // On force la position absolument au centre
                rectTransform.pivot = new Vector2(0.5f, 0.5f);
                // Centred anchors and pivot make localPosition an offset from the parent's centre,
                // which DoAutoPosition relies on.
                rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
                rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            }

            public void UpdateValeursActuelles()
            {
                scale = go.transform.localScale;
                sizeDelta = rectTransform.sizeDelta;
            }
        }
    }
}
