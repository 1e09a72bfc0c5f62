/*
 * Button that applies one operation to the shared light slider. For MAX or MIN, initialisation
 * replaces valeurFixeLumiere with that bound, and each click passes typeOperation and
 * valeurFixeLumiere to ChangeValeur.
 */
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Animation_Light : GPE_Animation
    {
        public AnimationGestion_SliderElement.TypeOperation typeOperation = AnimationGestion_SliderElement.TypeOperation.FIXE;
        /// <summary>
        /// Intensity multiplier: 1 restores the captured intensities and 0.5 halves them.
        /// </summary>
        public float valeurFixeLumiere = 1f;

        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();

            // The bound is copied once at initialisation, so later edits to the slider's min or
            // max are not reflected here.
            if (typeOperation == AnimationGestion_SliderElement.TypeOperation.MAX)
            {
                valeurFixeLumiere = animationParametrage.animationGestion_SliderElementLight.max;
            }
            else if (typeOperation == AnimationGestion_SliderElement.TypeOperation.MIN)
            {
                valeurFixeLumiere = animationParametrage.animationGestion_SliderElementLight.min;
            }
        }
        private void InitialisationAffichageImageBoutonAffichage()
        {
            
        }

        /// <summary>
        /// Sends the configured operation; valeurFixeLumiere is used by FIXE, the slider clamps to
        /// min..max.
        /// </summary>
        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            animationParametrage.animationGestion_SliderElementLight.ChangeValeur(typeOperation, valeurFixeLumiere);
        }
    }
}
