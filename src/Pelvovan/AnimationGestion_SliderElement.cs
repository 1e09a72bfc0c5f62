/*
 * Base for a value driven by buttons and a UI slider and kept within min..max. ChangeValeur
 * applies an operation; ImpacteValeur clamps the result, lets the subclass apply it to the go
 * objects, and then mirrors it on the slider. Initialisation needs goSlider to be set already,
 * because it captures the subclass's starting state and sets the slider range.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    [System.Serializable]
    public abstract class AnimationGestion_SliderElement
    {
        public GameObject[] go;

        public float min = 0.1f;
        public float max = 3f;
        [HideInInspector]
        public float valeurEnCours = 1f;
        [HideInInspector]
        public float increment = 0.2f;

        public GameObject goSlider;

        public void Initialisation()
        {
            if (goSlider == null)
                return;
            RecupereValeursInitiales();
            getSlider().maxValue = max;
            getSlider().minValue = min;
        }
        public void ChangeValeur(TypeOperation typeOperation, float valeur = 1)
        {
            // With the defaults (value 1, increment 0.2), PLUS gives 1.2 and MAX gives 3; the
            // valeur argument is read only by FIXE.
            if (typeOperation == TypeOperation.MOINS)
                valeurEnCours -= increment;
            else if (typeOperation == TypeOperation.PLUS)
                valeurEnCours += increment;
            else if (typeOperation == TypeOperation.FIXE)
                valeurEnCours = valeur;        
            else if (typeOperation == TypeOperation.MAX)
                valeurEnCours = max;
            else if (typeOperation == TypeOperation.MIN)
                valeurEnCours = min;
            ImpacteValeur();
        }
        private void ImpacteValeur()
        {
            // The value is clamped before the subclass sees it, so FIXE 5 with max 3 applies 3.
            if (valeurEnCours > max)
                valeurEnCours = max;
            if (valeurEnCours < min)
                valeurEnCours = min;
            ImpacteValeurSurGO();
            getSlider().value = valeurEnCours;        
        }
       
        public Slider getSlider()
        {
            return goSlider.GetComponent<Slider>();
        }

        protected abstract void RecupereValeursInitiales();
        protected abstract void ImpacteValeurSurGO();

        public enum TypeOperation
        {
            PLUS, MOINS, FIXE, MAX, MIN
        }
    }
}
