/*
 * Button that toggles one hide/show group and shows its state through four child images found by
 * name. Initialisation registers it on the group at numeroElementAAfficher, applies the group's
 * sprites, and deactivates the button when the index is out of range. A click or a zoom request
 * flips visible, calls animationParametrage.Affiche to switch the group's objects, and refreshes
 * the images.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Pelvovan
{
    public class GPE_Animation_HideShow : GPE_Animation
    {
        /// <summary>
        /// The group's state as this button sees it; it starts true, so the group objects are
        /// assumed visible until the first toggle.
        /// </summary>
        public bool visible = true;

        /// <summary>
        /// Set when a click hid the group; while it stays set, zoom requests cannot show the group
        /// again.
        /// </summary>
        public bool cacherViaBouton;

        public int numeroElementAAfficher;

        private Image goImageAffichageON;
        private Image goImageAffichageONIndicateur;

        private Image goImageAffichageOFF;
        private Image goImageAffichageOFFIndicateur;
        public override void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
            Image[] btnImages = gameObject.GetComponentsInChildren<Image>();
            if(btnImages != null && btnImages.Length > 0)
            {
                foreach (var item in btnImages)
                {
                    // GetComponentsInChildren also includes this object and all descendants; a
                    // later image with the same name replaces an earlier one.
                    if (item.name == "ImageON")
                    {
                        goImageAffichageON = item;
                    }
                    else if (item.name == "ImageONIndicateur")
                    {
                        goImageAffichageONIndicateur = item;
                    }
                    else if (item.name == "ImageOFF")
                    {
                        goImageAffichageOFF = item;
                    }
                    else if (item.name == "ImageOFFIndicateur")
                    {
                        goImageAffichageOFFIndicateur = item;
                    }
                }
            }        

            if (animationParametrage.listeAnimationGestion_ElementHideShow != null
                && animationParametrage.listeAnimationGestion_ElementHideShow.Length > numeroElementAAfficher
            )
            {
                gameObject.SetActive(true);
                AnimationGestion_ElementHideShow animationGestion_ElementHideShow = animationParametrage.listeAnimationGestion_ElementHideShow[numeroElementAAfficher];
                animationGestion_ElementHideShow.gpe_Animation_HideShow = this;
                if (animationGestion_ElementHideShow.imageOn != null && goImageAffichageON != null)
                {
                    goImageAffichageON.sprite = animationGestion_ElementHideShow.imageOn;
                }
                if (animationGestion_ElementHideShow.imageOff != null && goImageAffichageOFF != null)
                {
                    goImageAffichageOFF.sprite = animationGestion_ElementHideShow.imageOff;
                }
                InitialisationAffichageImageBoutonAffichage();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        private void InitialisationAffichageImageBoutonAffichage()
        {
            if (goImageAffichageON != null)
                goImageAffichageON.enabled = visible;
            if (goImageAffichageONIndicateur != null)
                goImageAffichageONIndicateur.enabled = visible;
            if (goImageAffichageOFF != null)
                goImageAffichageOFF.enabled = !visible;
            if (goImageAffichageOFFIndicateur != null)
                goImageAffichageOFFIndicateur.enabled = !visible;
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            AfficheCache(true);        
        }

        public void AfficheCacheViaActionZoom(bool affiche)
        {
            // Returns when the group is already in the requested state, because AfficheCache
            // always flips it.
            if (visible == affiche)
                return;
            AfficheCache(false);
        }
        private void AfficheCache(bool _cacherViaBouton)
        {
            // Trace: a click while shown sets cacherViaBouton and hides the group; a later zoom
            // show returns here; a click shows it again.
            if (visible == false && cacherViaBouton == true && _cacherViaBouton == false)
                return;
            // The flag is recorded only when hiding, so a zoom hide clears it and a click that
            // shows the group leaves it until the next hide.
            if (visible == true)
                cacherViaBouton = _cacherViaBouton;
            visible = !visible;
            animationParametrage.Affiche(numeroElementAAfficher, visible);

            InitialisationAffichageImageBoutonAffichage();
        }    
    }
}
