/*
 * Shows a character's name on this object's TextMeshPro or TextMeshProUGUI text, taking the entry
 * at numeroPersonnage from the skin list held by animationParametrage. If the list is missing or
 * too short, or the entry is null, the object is deactivated instead, so a label appears only for
 * characters that exist.
 */
using TMPro;
using UnityEngine;

namespace Pelvovan
{
    public class AnimationAppel_SkinMajTexteValeur : PelvovanMainClass
    {
        /// <summary>
        /// Index into listeSkin_descriptionDUnPersonnage; an index equal to or past the list length
        /// hides this object.
        /// </summary>
        public int numeroPersonnage;

        [Header("Mis à jour automatiquement")]
        public Skin_descriptionDUnPersonnage skin_descriptionDUnPersonnage;

        #region proprietes
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            Initialisation();
        }
        protected override void InitialisationOnRuntime()
        {

        }    
        #endregion proprietes

        private void Initialisation()
        {
            // Cleared first so that an entry found by an earlier call cannot keep the object
            // visible when the lookup now fails.
            skin_descriptionDUnPersonnage = null;
            if (animationParametrage.animationGestion_ElementSkin != null
                && animationParametrage.animationGestion_ElementSkin.listeSkin_descriptionDUnPersonnage != null
                && animationParametrage.animationGestion_ElementSkin.listeSkin_descriptionDUnPersonnage.Length > numeroPersonnage
            )
            {
                skin_descriptionDUnPersonnage = animationParametrage.animationGestion_ElementSkin.listeSkin_descriptionDUnPersonnage[numeroPersonnage];
            }
            if (skin_descriptionDUnPersonnage == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            if (gameObject.GetComponent<TextMeshPro>() != null)
                gameObject.GetComponent<TextMeshPro>().text = skin_descriptionDUnPersonnage.nomPersonnage;

            if (gameObject.GetComponent<TextMeshProUGUI>() != null)
                gameObject.GetComponent<TextMeshProUGUI>().text = skin_descriptionDUnPersonnage.nomPersonnage;
        }
    }
}
