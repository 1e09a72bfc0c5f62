using UnityEngine.UI;

namespace Pelvovan
{
    //
    // Affiche ou non le témoin si la langue passée en paramètre est la langue en cours
    //
    public class TemoinLangueActive : PelvovanMainClass
    {
        // langue pour laquelle on vérifie 
        public GestionDictionnaire.Langue langue;

        /// <summary>
        /// The indicator updates only when the object is enabled, so the object must be re-enabled
        /// after a language change.
        /// </summary>
        public void OnEnable()
        {
            if (moteur.gestionDictionnaire.langue == langue)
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
