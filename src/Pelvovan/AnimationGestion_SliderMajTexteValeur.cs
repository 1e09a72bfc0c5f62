/*
 * Writes a slider value into the Text on this object, either as an integer or truncated to one
 * decimal; the initialisation hook looks up that Text and logs an error if it is missing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    public class AnimationGestion_SliderMajTexteValeur : PelvovanMainClass
    {
        private Slider goSlider;
        private Text text;

        public bool isInt;
        public void MajTexteSuivantSlider(float value)
        {
            // Both forms truncate toward zero, so 2.78 gives 2 or 2.7.
            if (isInt)
                text.text = ((int)value).ToString();
            else
                text.text = ((int)(value * 10) / 10f).ToString();
        }

        #region proprietes
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogError(new System.Exception("Text non trouvé"), this);
            }
        }
        protected override void InitialisationOnRuntime()
        {

        }
        #endregion proprietes
    }
}
