/*
 * Zoom button. For MAX or MIN, initialisation replaces valeurFixeZoom with the zoom slider's
 * bound, so the inspector value matters only for other operations. A click passes the operation
 * and value to the slider's ChangeValeur.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace Pelvovan
{
    public class GPE_Animation_Zoom : GPE_Animation
    {
        public float valeurFixeZoom = 1f;
        public AnimationGestion_SliderElement.TypeOperation typeOperation;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
            if (typeOperation == AnimationGestion_SliderElement.TypeOperation.MAX)
            {
                valeurFixeZoom = animationParametrage.animationGestion_SliderElementZoom.max;
            }
            else if (typeOperation == AnimationGestion_SliderElement.TypeOperation.MIN)
            {
                valeurFixeZoom = animationParametrage.animationGestion_SliderElementZoom.min;
            }
        }


        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            animationParametrage.animationGestion_SliderElementZoom.ChangeValeur(typeOperation, valeurFixeZoom);
        }
    }
}
