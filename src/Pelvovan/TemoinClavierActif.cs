using UnityEngine.UI;

namespace Pelvovan
{
    //
    // Affiche ou non le témoin si le texte passé en paramètre est le clavier en cours
    //
    public class TemoinClavierActif : PelvovanMainClass
    {
        // clavier pour lequel on vérifie 
        public GestionDictionnaire.Clavier clavier;

        /// <summary>
        /// The indicator updates only when the object is enabled. A change of keyboard while it is
        /// visible does not show until it is re-enabled.
        /// </summary>
        public void OnEnable()
        {
            if (moteur.gestionDictionnaire.clavier == clavier)
            {
                GetComponent<Image>().enabled = true;
            }
            else
            {
                GetComponent<Image>().enabled = false;
            }
        }
    }
}    
