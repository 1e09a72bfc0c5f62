/*
 * Central settings for the animation controls. It lists the active options and holds the zoom,
 * light and clip slider logic, the hide/show groups and the skin list. Its initialisation points
 * the shared animationParametrage reference at itself and initialises the three sliders; buttons
 * then call Affiche and ChargeSkin through it, and these index into the groups and the skin list.
 */
using UnityEngine;

namespace Pelvovan
{
    public class AnimationParametrage : PelvovanMainClass
    {
        public OptionAnimation[] listeOptionAnimationActives;

        [Header("Zoom")]
        public AnimationGestion_SliderElementZoom animationGestion_SliderElementZoom;

        [Header("Light")]
        public AnimationGestion_SliderElementLight animationGestion_SliderElementLight;

        [Header("Clip animation")]
        public AnimationGestion_SliderElementClip animationGestion_SliderElementClip;

        [Header("Hide Show")]
        public AnimationGestion_ElementHideShow[] listeAnimationGestion_ElementHideShow;

        [Header("Skin")]
        public AnimationGestion_ElementSkin animationGestion_ElementSkin;

        public enum OptionAnimation
        {
            LIGHT, ZOOM, HIDE, SKIN, CLIP, CONFIGURATION
        }

        /// <summary>
        /// Linear search; a null list means no option is active, so AnimationGestion_PanelMenu
        /// hides every button that depends on it.
        /// </summary>
        public bool IsActif(OptionAnimation optionAnimation)
        {
            if (listeOptionAnimationActives == null)
                return false;
            foreach (var item in listeOptionAnimationActives)
            {
                if (item == optionAnimation)
                    return true;
            }
            return false;
        }

        public void Initialisation()
        {
            animationParametrage = this;
            // Each slider initialises only if its AnimationAppel component has already registered
            // goSlider; otherwise it returns early.
            animationGestion_SliderElementZoom.Initialisation();
            animationGestion_SliderElementLight.Initialisation();
            animationGestion_SliderElementClip.Initialisation();
        }
        public void Affiche(int numeroElementAAfficher, bool affiche)
        {
            // The index must lie within listeAnimationGestion_ElementHideShow;
            // GPE_Animation_HideShow stays active only when it does.
            MontreOuCache(listeAnimationGestion_ElementHideShow[numeroElementAAfficher].elements, affiche);
        }

        private void MontreOuCache(GameObject[] go, bool isVisible)
        {
            if (go == null)
                return;
            for (int i = 0; i < go.Length; i++)
            {
                go[i].SetActive(isVisible);
            }
        }

        public void ChargeSkin(int numeroPersonnage, int numeroSkin)
        {
            animationGestion_ElementSkin.ChargeSkin(numeroPersonnage, numeroSkin);
        }

        #region proprietes
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            Initialisation();
        }
        protected override void InitialisationOnRuntime()
        {

        }    
        #endregion proprietes
    }
}
