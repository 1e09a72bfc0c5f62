/*
 * Each frame, gets both controllers' checklist text and shows it in the two UI Texts. It also
 * writes a combined left and right report to the system clipboard through
 * GUIUtility.systemCopyBuffer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pelvovan {
    public class XRTestInputController : MonoBehaviour
    {
        public XRInputController leftController;
        public XRInputController rightController;

        public Text textLeft;
        public Text textRight;

        // Start is called before the first frame update
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            var leftText = leftController.GetEtatControlleur();
            textLeft.text = leftText + "\nResult copy in clipboard";
            var rightText = rightController.GetEtatControlleur();
            textRight.text = rightText + "\nResult copy in clipboard";

            GUIUtility.systemCopyBuffer = "Résultats du test :\n\n\nMain gauche : \n" + leftText+ "\n\n\nMain droite :\n" + rightText;
        }
    }
}
