/*
 * Button that applies one operation to the shared clip slider when clicked. For MAX or MIN,
 * initialisation copies that bound into numeroClip, and each click sends typeOperation with
 * numeroClip to ChangeValeur.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Animation_Clip : GPE_Animation
    {
        public AnimationGestion_SliderElement.TypeOperation typeOperation = AnimationGestion_SliderElement.TypeOperation.FIXE;
        /// <summary>
        /// Clip index; it is truncated when applied, so 1.9 selects clip 1.
        /// </summary>
        public float numeroClip = 1f;

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();

            // The bound is read only once here, so a later change to min or max does not update
            // numeroClip.
            if (typeOperation == AnimationGestion_SliderElement.TypeOperation.MAX)
            {
                numeroClip = animationParametrage.animationGestion_SliderElementClip.max;
            }
            else if (typeOperation == AnimationGestion_SliderElement.TypeOperation.MIN)
            {
                numeroClip = animationParametrage.animationGestion_SliderElementClip.min;
            }
        }
        private void InitialisationAffichageImageBoutonAffichage()
        {
            
        }

        /// <summary>
        /// Sends the configured operation; numeroClip is used by FIXE, the slider clamps to min..max.
        /// </summary>
        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            animationParametrage.animationGestion_SliderElementClip.ChangeValeur(typeOperation, numeroClip);
        }
    }
}
