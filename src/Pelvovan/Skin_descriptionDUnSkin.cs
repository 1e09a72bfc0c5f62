/*
 * Describes one skin: a preview sprite shown by the skin picker buttons, and one material array
 * per character renderer. Both levels of ControleDonnees log problems without changing data.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    public class Skin_descriptionDUnSkin : MonoBehaviour
    {
        /// <summary>
        /// Order must match the character's listeRendererDUnPersonnage, because ChargeSkin pairs
        /// the two by index.
        /// </summary>
        public MaterialsForOneRenderer[] listeMaterialsForOneRenderer;
        public Sprite imageSkin;

        #region CLASS MaterialsForOneRenderer
        [Serializable]
        public class MaterialsForOneRenderer
        {
            public TypeRenderer typeRenderer;
            public Material[] materiaux;

            /// <summary>
            /// A null or empty array logs once and stops. Otherwise each null slot is logged with
            /// its index.
            /// </summary>
            public void ControleDonnees()
            {
                if (materiaux == null || materiaux.Length == 0)
                {
                    Debug.LogError("Material manquant");
                    return;
                }
                for (int i = 0; i < materiaux.Length; i++)
                {
                    if (materiaux[i] == null)
                    {
                        Debug.LogError("Material n°" + i + " non renseigné");
                    }
                }
            }
        }
        #endregion CLASS MaterialsForOneRenderer

        #region ENUM TypeRenderer
        /// <summary>
        /// Tags renderers and material sets. The shown code only stores it and never uses it for
        /// matching.
        /// </summary>
        public enum TypeRenderer
        {
            BODY,
            EYES,
            TAIL,
            SEX
        }
        #endregion ENUM TypeRenderer

        /// <summary>
        /// Checks only for null entries. It does not call each entry's own ControleDonnees.
        /// </summary>
        public void ControleDonnees()
        {
            if (listeMaterialsForOneRenderer == null)
            {
                return;
            }
            for (int i = 0; i < listeMaterialsForOneRenderer.Length; i++)
            {
                if (listeMaterialsForOneRenderer[i] == null)
                {
                    Debug.LogError("MaterialsForOneRenderer n°" + i + " non renseigné");
                }
            }
        }
    }
}
