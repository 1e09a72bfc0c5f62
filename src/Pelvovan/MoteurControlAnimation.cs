/*
 * Holds inspector-set data for animation control: groups of objects with on/off sprites, character
 * and skin descriptions, and the zoom, light and clip slider elements. Both initialisation
 * overrides are empty.
 */
using System;
using UnityEngine;


namespace Pelvovan
{
    public class MoteurControlAnimation : PelvovanMainClass
    {
        public ListeElements[] listeGoForHide;

        public Skin_descriptionDUnPersonnage[] listeSkin_descriptionDUnPersonnage;
        public Skin_descriptionDUnSkin[] listeMaterialsForSkinX;

        public AnimationGestion_SliderElementZoom elementZoom;
        public AnimationGestion_SliderElementLight elementLight;
        public AnimationGestion_SliderElementClip elementClip;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
        }

        protected override void InitialisationOnRuntime()
        {
        }

        #region CLASS ListeElements
        /// <summary>
        /// Serializable so that arrays of it can be edited in the inspector.
        /// </summary>
        [Serializable]
        public class ListeElements
        {
            public GameObject[] elements;
            public Sprite imageOn;
            public Sprite imageOff;
        }
        #endregion

        #region CLASS PersonnagePourSkin
        [Serializable]
        public class PersonnagePourSkin
        {
            public Renderer[] renderer;

            /// <summary>
            /// A null array passes without a message. Each null slot is logged with its index, so
            /// with slot 2 empty the message names n°2.
            /// </summary>
            public void ControleDonnees()
            {
                if (renderer == null)
                {
                    return;
                }
                for (int i = 0; i < renderer.Length; i++)
                {
                    if (renderer[i] == null)
                    {
                        Debug.LogError("renderer n°" + i + " non renseigné");
                    }
                }
            }
        }
        #endregion CLASS PersonnagePourSkin
    }
}
