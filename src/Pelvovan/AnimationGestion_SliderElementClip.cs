/*
 * Slider element that selects an animation clip by setting the Animator integer numClip on every
 * animator to the truncated current value.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan
{
    [System.Serializable]
    public class AnimationGestion_SliderElementClip : AnimationGestion_SliderElement
    {
        public Animator[] animator;

        protected override void RecupereValeursInitiales()
        {

        }

        protected override void ImpacteValeurSurGO()
        {
            if (animator != null)
            {
                for (int i = 0; i < animator.Length; i++)
                {
                    // The cast truncates, so a slider value of 2.7 selects clip 2.
                    animator[i].SetInteger("numClip", ((int)valeurEnCours));
                }
            }
        }
    }
}
