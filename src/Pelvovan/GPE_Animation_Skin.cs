/*
 * Skin picker button. At initialisation it looks up a character description and one of its skins
 * by index in animationParametrage.animationGestion_ElementSkin. If either index is out of range,
 * the button hides itself. Otherwise it copies the skin's preview sprite into its images and shows
 * itself. A click asks animationParametrage to load that character and skin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pelvovan
{
    public class GPE_Animation_Skin : GPE_Animation
    {
        public int numeroPersonnage;
        public int numeroSkin;
        [Header("Mis à jour automatiquement")]
        public Skin_descriptionDUnPersonnage skin_descriptionDUnPersonnage;
        public Skin_descriptionDUnSkin skin_descriptionDUnSkin;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
            // Cleared first so that references from an earlier initialisation cannot survive a
            // failed lookup.
            skin_descriptionDUnPersonnage = null;
            skin_descriptionDUnSkin = null;
            // The Length check guards the upper bound. With 3 characters, numeroPersonnage 3
            // leaves the description null and the button is hidden.
            if (
                    animationParametrage.animationGestion_ElementSkin != null &&
                    animationParametrage.animationGestion_ElementSkin.listeSkin_descriptionDUnPersonnage != null &&
                    animationParametrage.animationGestion_ElementSkin.listeSkin_descriptionDUnPersonnage.Length > numeroPersonnage
                )
            {
                skin_descriptionDUnPersonnage = animationParametrage.animationGestion_ElementSkin.listeSkin_descriptionDUnPersonnage[numeroPersonnage];
            }
            if (
                    skin_descriptionDUnPersonnage != null &&
                    skin_descriptionDUnPersonnage.listeSkin_descriptionDUnSkin != null &&
                    skin_descriptionDUnPersonnage.listeSkin_descriptionDUnSkin.Length > numeroSkin
                )
            {
                skin_descriptionDUnSkin = skin_descriptionDUnPersonnage.listeSkin_descriptionDUnSkin[numeroSkin];
            }
            if (skin_descriptionDUnPersonnage == null || skin_descriptionDUnSkin == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // GetComponentsInChildren includes this object's own Image as well as the active
                // children's.
                Image[] imagesEnfant = gameObject.GetComponentsInChildren<Image>();
                foreach (var image in imagesEnfant)
                {
                    image.sprite = skin_descriptionDUnSkin.imageSkin;
                }
                gameObject.SetActive(true);
            }
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            animationParametrage.ChargeSkin(numeroPersonnage, numeroSkin);
        }
    }
}
