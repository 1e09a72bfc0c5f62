/*
 * Registers this object as the UI slider of the shared zoom logic and relays its values.
 * Initialisation stores gameObject in goSlider so that clamped updates move this slider; SetVal
 * sends a FIXE value that multiplies each object's captured scale.
 */
using UnityEngine;

namespace Pelvovan
{
    public class AnimationAppel_SliderElementZoom : PelvovanMainClass
    {
        public void Initialisation()
        {
            if (animationParametrage == null)
            {
                Debug.LogError("animationParametrage non trouvé dans le moteur", this);
            }

            if (animationParametrage.animationGestion_SliderElementZoom == null)
            {
                Debug.LogError("animationParametrage.animationGestion_SliderElementZoom non trouvé", this);
            }
            animationParametrage.animationGestion_SliderElementZoom.goSlider = gameObject;
        }
        /// <summary>
        /// With the default range 0.1..3, a value of 2 doubles each captured localScale, while 5 is
        /// clamped to 3.
        /// </summary>
        public void SetVal(float val)
        {
            animationParametrage.animationGestion_SliderElementZoom.ChangeValeur(AnimationGestion_SliderElement.TypeOperation.FIXE, val);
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
