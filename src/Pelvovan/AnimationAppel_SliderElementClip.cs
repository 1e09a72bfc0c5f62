/*
 * Registers this object as the UI slider of the shared clip slider logic and forwards its values
 * there. Initialisation stores gameObject in goSlider; SetVal then sends a FIXE value, which is
 * clamped to min..max and set as each animator's numClip.
 */
using UnityEngine;

namespace Pelvovan
{
    public class AnimationAppel_SliderElementClip : PelvovanMainClass
    {
        #region proprietes

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            Initialisation();
        }
        protected override void InitialisationOnRuntime()
        {

        }

        #endregion proprietes

        public void Initialisation()
        {
            if (animationParametrage == null)
            {
                Debug.LogError("animationParametrage non trouvé dans le moteur", this);
            }
            if (animationParametrage.animationGestion_SliderElementClip == null)
            {
                Debug.LogError("animationParametrage.animationGestion_SliderElementClip non trouvé", this);
            }
            // AnimationGestion_SliderElement.getSlider reads the Slider component from this
            // object, so the object must carry one.
            animationParametrage.animationGestion_SliderElementClip.goSlider = gameObject;
        }    
        public void SetVal(float val)
        {
            animationParametrage.animationGestion_SliderElementClip.ChangeValeur(AnimationGestion_SliderElement.TypeOperation.FIXE, val);
        }
    }
}
