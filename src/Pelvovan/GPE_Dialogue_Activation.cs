/*
 * Opens a dialogue on click. It activates the shared dialogue canvas, moves it to the configured
 * position and rotation, and sets the canvas camera through gestionScene. It then hands the
 * dialogue and sketch identifiers to gestionDialogue, launches the dialogue and hides this
 * element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_Dialogue_Activation : GPE
    {
        public string identifiantDialogue = null;
        public string identifiantSketch = null;
        public Vector3 transformationPosition;
        public Vector3 transformRotation;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
            // Only null is checked here.
            if (identifiantDialogue == null)
            {
                Debug.LogError(new System.Exception("Erreur d'initialisation, paramétrage identifiantDialogue manquant"), this);
            }
            if (identifiantSketch == null)
            {
                Debug.LogError(new System.Exception("Erreur d'initialisation, paramétrage identifiantSketch manquant"), this);
            }
        }

        override protected void InitialisationOnRuntime()
        {
            base.InitialisationOnRuntime();
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            GestionDialogue gestionDialogue = moteur.gestionDialogue;
            var go = gestionDialogue.canvasDialogue;
            go.SetActive(true);
            go.transform.position = transformationPosition;
            // transformRotation holds Euler angles in degrees.
            go.transform.rotation = Quaternion.Euler(transformRotation);
            moteur.gestionScene.ChangeValeurCameraDuCanvas(go, false);
            gestionDialogue.identifiantDialogue = identifiantDialogue;
            gestionDialogue.identifiantSketch = identifiantSketch;
            // Reset to -1 before LanceDialogue so that no step number from an earlier dialogue
            // carries over.
            gestionDialogue.numeroEtape = -1;
            // Stored so the dialogue code can reach this element after it is hidden below.
            gestionDialogue.origineOuvertureDialogue = gameObject;
            gestionDialogue.LanceDialogue();
            // Once inactive, this element's Update no longer polls its shortcut, so the dialogue
            // cannot be reopened from here until the element is reactivated.
            gameObject.SetActive(false);
        }
    }
}
