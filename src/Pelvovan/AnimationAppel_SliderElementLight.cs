/*
 * Registers this object as the UI slider of the shared light-intensity logic and relays its
 * values. Initialisation stores gameObject in goSlider so that later clamped updates move this
 * slider; SetVal sends a FIXE value that becomes a multiplier on each light's captured intensity.
 */
using UnityEngine;

namespace Pelvovan
{
    public class AnimationAppel_SliderElementLight : PelvovanMainClass
    {
        public void Initialisation()
        {
            if (animationParametrage == null)
            {
                Debug.LogError("animationParametrage non trouvé dans le moteur", this);
            }
            if (animationParametrage.animationGestion_SliderElementLight == null)
            {
                Debug.LogError("animationParametrage.animationGestion_SliderElementLight non trouvé", this);
            }
            animationParametrage.animationGestion_SliderElementLight.goSlider = gameObject;
        }
        /// <summary>
        /// A value of 1 restores the captured intensities and 0.5 halves them, as long as 0.5 lies
        /// within min..max.
        /// </summary>
        public void SetVal(float val)
        {
            animationParametrage.animationGestion_SliderElementLight.ChangeValeur(AnimationGestion_SliderElement.TypeOperation.FIXE, val);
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
