/*
 * Hides or shows objects according to the zoom value given to ControleEffetDuZoomPourCacher. In
 * list mode it switches goForHide directly. Otherwise it drives one hide/show button from
 * animationParametrage's list: it hides when the zoom exceeds valeurPourCacher and shows only when
 * the camera of the current player configuration is near goReferenceForShow. Update refreshes
 * distance every frame for that proximity test.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    public class AnimationAppel_SliderZoomAffecteAffichage : PelvovanMainClass
    {
        /// <summary>
        /// Threshold compared with the zoom value; with the default of 2, a zoom of 1.5 shows the
        /// list objects and a zoom of 2.5 hides them.
        /// </summary>
        public float valeurPourCacher = 2;
        public bool impacteListeSpecifique = true;
        [Header("Actif si impacteListeSpecifique = true : liste les éléments à caché, attention aux conflits possibles avec le paramétrage général")]
        public GameObject[] goForHide;

        [Header("Actif si impacteListeSpecifique = faux : identifie le numéro des éléments à caché dans le paramétrage général")]
        public int numeroElementHide;

        [Header("Actif si impacteListeSpecifique = faux : identifie la distance maximale entre le joueur et la référence en dessous de laquelle on peut réafficher. Si 0 réaffichage systématique sans avoir besoin d'indiquer le go.")]
        public float distanceMaximaleForShow = 4;

        [Header("Actif si impacteListeSpecifique = faux : identifie le go central de référence qui va indiqué si le joueur est dans la zone autorisant le réaffichage. Si non renseigné, pas d'affichage.")]
        public GameObject goReferenceForShow;

        /// <summary>
        /// Position of goReferenceForShow in the main camera's local space, written by Update; each
        /// axis is tested on its own, so the allowed area is a box.
        /// </summary>
        public Vector3 distance;

        public void ControleEffetDuZoomPourCacher(float valeurEnCours)
        {
            if (impacteListeSpecifique == true)
            {
                MontreOuCache(goForHide, valeurEnCours < valeurPourCacher);
                return;
            }

            // In generic mode a value equal to valeurPourCacher falls through to the show checks,
            // whereas in list mode an equal value hides.
            if (valeurEnCours > valeurPourCacher)
            {
                MontreOuCacheElementGenerique(false);
                return;
            }

            if(distanceMaximaleForShow == 0)
            {
                MontreOuCacheElementGenerique(true);
                return;
            }

            // With distance (1, 0.5, 3) and the default limit of 4, every axis passes and the
            // element is shown; outside the box nothing is called, so the current state stays.
            if (goReferenceForShow != null 
                && Math.Abs(distance.x) < distanceMaximaleForShow
                && Math.Abs(distance.y) < distanceMaximaleForShow
                && Math.Abs(distance.z) < distanceMaximaleForShow
                )
                MontreOuCacheElementGenerique(true);
        }

        #region proprietes

        private void Update()
        {
            if (impacteListeSpecifique == false
                && distanceMaximaleForShow != 0
                && goReferenceForShow != null)
            {
                distance = moteur.gestionScene.currentPlayerConfiguration.cameraMain.transform.InverseTransformPoint(goReferenceForShow.transform.position);            
            }
        }

        private GPE_Animation_HideShow gPE_Animation_HideShow = null;
        private void MontreOuCacheElementGenerique(bool isVisible)
        {
            // The button is looked up once and cached, so a later change to numeroElementHide has
            // no effect.
            if (gPE_Animation_HideShow == null && animationParametrage != null && animationParametrage.listeAnimationGestion_ElementHideShow != null && animationParametrage.listeAnimationGestion_ElementHideShow.Length > numeroElementHide)
                gPE_Animation_HideShow = animationParametrage.listeAnimationGestion_ElementHideShow[numeroElementHide].gpe_Animation_HideShow;

            if (gPE_Animation_HideShow != null)
                gPE_Animation_HideShow.AfficheCacheViaActionZoom(isVisible);
        }    
        public void MontreOuCache(GameObject[] go, bool isVisible)
        {
            if (go == null)
                return;
            for (int i = 0; i < go.Length; i++)
            {
                go[i].SetActive(isVisible);
            }
        }

        #endregion proprietes
    }
}
