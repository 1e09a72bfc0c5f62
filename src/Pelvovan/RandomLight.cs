using UnityEngine;

namespace Pelvovan
{
    /// <summary>
    /// Fades a Light on this object between entries of colors. Start and Update index the array, so
    /// it must hold at least one colour.
    /// </summary>
    public class RandomLight : MonoBehaviour
    {
        public enum TypeEnchainement
        {
            enchainementRandom,
            enchainementSequentiel
        };

        


        public Color32[] colors;
        public TypeEnchainement typeEnchainement = TypeEnchainement.enchainementSequentiel;
        [Header("Vitesse en % de changement de couleur")]
        public float vitesse = 1;


        private int numColorEnCours;
        private int numColorSuivante;
        private int step;


        void Start()
        {
            if (typeEnchainement == TypeEnchainement.enchainementSequentiel)
            {
                numColorEnCours = 0; // On commence la partie "sequentielle" par la première couleur
            }
            else
            {
                numColorEnCours = Random.Range(0, colors.Length);
                numColorSuivante = Random.Range(0, colors.Length);
            }

            step = 0;
        }

        void Update()
        {
            if (typeEnchainement == TypeEnchainement.enchainementSequentiel)
            {
                // Chaque fois que la slide vers la couleur suivante est terminée, on passe à la couleur suivante
                step++;
                // step*vitesse is the fade percentage, and the fade ends once it passes 100. With
                // vitesse 2 each colour lasts 51 frames, so the speed depends on frame rate.
                if (step * vitesse > 100)
                {
                    step = 0;
                    numColorEnCours++;
                    if (numColorEnCours >= colors.Length) // Si le changement de couleur sequentiel calcule une valeur supérieure à la longueur, on revient au début de la boucle
                        numColorEnCours = 0;
                }


                // Définition de la couleur suivante (Pour le sequentiel, c'est la couleur en cours +1, sinon on passe à la couleur en cours)
                numColorSuivante = numColorEnCours + 1; // C'est dans la partie sequentiel donc la couleur suivante est la suivante de la liste pour un enchainement sequentiel
                if (numColorSuivante >= colors.Length)
                    numColorSuivante = 0;
            }
            else
            {
                step++;
                if (step * vitesse > 100)
                {
                    step = 0;
                    numColorEnCours = numColorSuivante; // La couleur en cours devient la couleur suivante
                    // The upper bound is exclusive and any index can come out, including the
                    // current one, which keeps the colour steady for that cycle.
                    numColorSuivante = Random.Range(0, colors.Length); // On tire au hasard la couleur suivante
                }
            }



            // The percentage is truncated to an integer before blending.
            this.GetComponent<Light>().color = GetColor32Intermediaire(colors[numColorEnCours], colors[numColorSuivante], (int)(step*vitesse));
        }

        /// <summary>
        /// Integer blend per channel: 0 gives couleur1 and 100 gives couleur2. For example, red 200
        /// to 100 at 25% gives (200*75 + 100*25)/100 = 175.
        /// </summary>
        private Color32 GetColor32Intermediaire(Color32 couleur1, Color32 couleur2, int pourcentageDeLaCouleur2)
        {
            int alpha = (couleur1.a * (100 - pourcentageDeLaCouleur2) + couleur2.a * pourcentageDeLaCouleur2) / 100;
            int blue = (couleur1.b * (100 - pourcentageDeLaCouleur2) + couleur2.b * pourcentageDeLaCouleur2) / 100;
            int green = (couleur1.g * (100 - pourcentageDeLaCouleur2) + couleur2.g * pourcentageDeLaCouleur2) / 100;
            int red = (couleur1.r * (100 - pourcentageDeLaCouleur2) + couleur2.r * pourcentageDeLaCouleur2) / 100;

            return new Color32((byte)red, (byte)green, (byte)blue, (byte)alpha);
        }
    }
}
