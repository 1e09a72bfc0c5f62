/*
 * Serializable data for one hide/show group; gpe_Animation_HideShow is set by the button that
 * registers itself for the group.
 */
using UnityEngine;

namespace Pelvovan
{
    [System.Serializable]
    public class AnimationGestion_ElementHideShow
    {
        public GameObject[] elements;
        public Sprite imageOn;
        public Sprite imageOff;    
        public string nomElement;

        [HideInInspector]
        public GPE_Animation_HideShow gpe_Animation_HideShow;
    }
}
