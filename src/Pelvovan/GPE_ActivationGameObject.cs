/*
 * Activates the configured GameObject on click. It logs an error at initialisation when none is
 * set and does nothing on click in that case.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pelvovan
{
    public class GPE_ActivationGameObject : GPE
    {
        public GameObject gameObjectToActivate;

        override public void InitialisationOnCommandInEditorOrOnRuntime()
        {
            base.InitialisationOnCommandInEditorOrOnRuntime();
            if (gameObjectToActivate == null)
            {
                Debug.LogError(new System.Exception("Erreur d'initialisation, paramétrage gameObjectToActivate manquant"), this);
            }
        }

        protected override void DoClickSpecifiqueGPE(PointerEventData eventData)
        {
            base.DoClickSpecifiqueGPE(eventData);
            if (gameObjectToActivate != null)
            {
                gameObjectToActivate.SetActive(true);
            }
        }
    }
}
