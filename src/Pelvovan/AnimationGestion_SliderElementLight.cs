/*
 * Slider element that scales the intensity of each Light on the go objects, starting from the
 * intensities captured at initialisation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    [System.Serializable]
    public class AnimationGestion_SliderElementLight : AnimationGestion_SliderElement
    {
        [HideInInspector]
        public float[] valeurInitialeGo;

        protected override void RecupereValeursInitiales()
        {
            valeurInitialeGo = new float[go.Length];
            for (int i = 0; i < go.Length; i++)
            {
                valeurInitialeGo[i] = go[i].GetComponent<Light>().intensity;
            }
        }

        protected override void ImpacteValeurSurGO()
        {
            for (int i = 0; i < go.Length; i++)
            {
                // Scaling the captured value rather than the current one keeps changes from
                // compounding: setting 2 and then 1 returns to the original intensity.
                go[i].GetComponent<Light>().intensity = valeurInitialeGo[i] * valeurEnCours;
            }
        }
    }
}
