/*
 * Holds the skin descriptions for each character and routes validation and skin loading to the
 * chosen character. ControleDonnees logs an error when the list is missing and asks every entry to
 * check itself; ChargeSkin validates the character index and passes the skin number to that entry.
 */
using System;
using UnityEngine;

namespace Pelvovan
{
    [System.Serializable]
    public class AnimationGestion_ElementSkin
    {
        public Skin_descriptionDUnPersonnage[] listeSkin_descriptionDUnPersonnage;

        public void ControleDonnees()
        {
            if (listeSkin_descriptionDUnPersonnage == null)
            {
                Debug.LogError("listeSkin_descriptionDUnPersonnage manquant pour le renderer");
            }

            if (listeSkin_descriptionDUnPersonnage != null)
            {
                foreach (var item in listeSkin_descriptionDUnPersonnage)
                {
                    item.ControleDonnees();
                }
            }
        }

        public void ChargeSkin(int numeroPersonnage, int numeroSkin)
        {
            Debug.Log("ChargeSkin(int numeroPersonnage " + numeroPersonnage + ", int numeroSkin " + numeroSkin + ")");
            // Throws instead of ignoring the request; in a list of three entries, index 3 also
            // throws.
            if (listeSkin_descriptionDUnPersonnage == null || numeroPersonnage >= listeSkin_descriptionDUnPersonnage.Length || listeSkin_descriptionDUnPersonnage[numeroPersonnage] == null)
            {
                throw new Exception("Identification personnage X pour skin non valide : " + numeroPersonnage);
            } 
            listeSkin_descriptionDUnPersonnage[numeroPersonnage].ChargeSkin(numeroSkin);
        }
    }
}
