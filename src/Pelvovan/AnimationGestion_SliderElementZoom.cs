/*
 * Slider element that scales each go object's localScale relative to the scale recorded at
 * initialisation; null entries are skipped in both steps.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    [System.Serializable]
    public class AnimationGestion_SliderElementZoom : AnimationGestion_SliderElement
    {
        [HideInInspector]
        public Vector3[] valeurInitialeGo;

        protected override void RecupereValeursInitiales()
        {
            valeurInitialeGo = new Vector3[go.Length];
            for (int i = 0; i < go.Length; i++)
            {
                if (go[i] != null)
                {
                    valeurInitialeGo[i] = go[i].transform.localScale;
                }
            }
        }

        protected override void ImpacteValeurSurGO()
        {
            for (int i = 0; i < go.Length; i++)
            {
                if (go[i] != null)
                {
                    // A captured scale of (1, 2, 1) with value 1.5 becomes (1.5, 3, 1.5); starting
                    // from the captured scale keeps repeated changes from compounding.
                    go[i].transform.localScale = valeurInitialeGo[i] * valeurEnCours;
                }
            }
        }
    }
}
