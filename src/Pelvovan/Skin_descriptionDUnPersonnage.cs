/*
 * Describes one character: its renderers and its possible skins. ChargeSkin applies one skin by
 * giving renderer i the material array in entry i of that skin's listeMaterialsForOneRenderer. The
 * pairing is by array position, and the typeRenderer fields are not consulted. ControleDonnees
 * only logs configuration problems and changes nothing.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    public class Skin_descriptionDUnPersonnage : MonoBehaviour
    {
        public RendererDUnPersonnage[] listeRendererDUnPersonnage;
        public string nomPersonnage;
        public Skin_descriptionDUnSkin[] listeSkin_descriptionDUnSkin;

        #region CLASS RendererDUnPersonnage
        [Serializable]
        public class RendererDUnPersonnage
        {
            public Skin_descriptionDUnSkin.TypeRenderer typeRenderer;
            public Renderer elementRenderer;

            public void ControleDonnees()
            {
                if (elementRenderer == null)
                {
                    Debug.LogError("elementRenderer manquant");
                }
            }
        }
        #endregion CLASS RendererDUnPersonnage

        public void ControleDonnees()
        {
            // With no renderer list, the skin list goes unchecked too.
            if (listeRendererDUnPersonnage == null)
            {
                return;
            }
            // Logged, but the loop below still runs.
            if (listeSkin_descriptionDUnSkin == null || listeSkin_descriptionDUnSkin.Length == 0)
            {
                Debug.LogError("listeSkin_descriptionDUnSkin manquant");
            }
            for (int i = 0; i < listeRendererDUnPersonnage.Length; i++)
            {
                if (listeRendererDUnPersonnage[i] == null)
                {
                    Debug.LogError("RendererDUnPersonnage n°" + i + " non renseigné");
                }
            }
            if (listeSkin_descriptionDUnSkin != null)
            {
                foreach (var item in listeSkin_descriptionDUnSkin)
                {
                    if (item == null)
                    {
                        Debug.LogError("Skin_descriptionDUnSkin non renseigné");
                        // Null skins are skipped. The others run their own check, which covers
                        // only null entries.
                        continue;
                    }
                    item.ControleDonnees();
                }
            }
        }

        public void ChargeSkin(int numeroSkin)
        {
            Debug.Log($"ChargeSkin(int numeroSkin {numeroSkin})");
            // Example: with 2 skins, numeroSkin 2 throws here instead of raising an index error.
            if (listeSkin_descriptionDUnSkin == null || numeroSkin >= listeSkin_descriptionDUnSkin.Length || listeSkin_descriptionDUnSkin[numeroSkin] == null)
            {
                throw new Exception("Identification matériaux pour skin X non valide : " + numeroSkin);
            }
            // The skin's listeMaterialsForOneRenderer needs at least as many non-null entries as
            // there are renderers, because entry i is read for renderer i.
            for (int i = 0; i < listeRendererDUnPersonnage.Length; i++)
            {
                ChargeMateriaux(listeRendererDUnPersonnage[i].elementRenderer, listeSkin_descriptionDUnSkin[numeroSkin].listeMaterialsForOneRenderer[i].materiaux);
            }
        }

        private void ChargeMateriaux(Renderer renderer, Material[] listeMateriauxNouveauSkin)
        {
            // A null renderer or material array is skipped, and that renderer keeps its current
            // materials.
            if (renderer == null)
            {
                return;
            }
            if (listeMateriauxNouveauSkin == null)
            {
                return;
            }

            Debug.Log("Affectation du matériel");
            foreach (var item in listeMateriauxNouveauSkin)
            {
                Debug.Log($"nouveau ==>{item}");
            }
            Debug.Log($"renderer : {renderer}");
            try
            {
                // Replaces the renderer's whole material array, so the new array's length sets the
                // number of material slots.
                renderer.materials = listeMateriauxNouveauSkin;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            Debug.Log("fin affectation");
        }
    }
}
