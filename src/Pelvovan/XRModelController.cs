/*
 * Waits until the linked XRInputController has a valid device. It then spawns, as children, the
 * controller prefab whose name matches the device name (or the first prefab as a fallback) plus
 * one hand model. Each frame it shows one of the two according to showController. In hand mode,
 * trigger and grip values drive the hand's Animator.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR;


namespace Pelvovan {
    public class XRModelController : MonoBehaviour {
        // Stockage matériel 
        private GameObject spawnedController;
        /// <summary>
        /// Once set, these flags keep repeated initialization from spawning a second copy.
        /// </summary>
        private bool spawnedControllerInstantiate;
        private GameObject spawnedHandModel;
        private bool spawnedHandModelInstantiate;

        public bool showController;

        public List<GameObject> controllerPrefabs;
        public GameObject handModelPrefab;

        private Animator handAnimator;

        public XRInputController inputController;

        void Start() {
            TryInitialize();
        }

        private void TryInitialize() {
            if (inputController == null || !inputController.device.isValid) {
                return;
            }

            // Matching is by exact GameObject name, so a prefab must be named like the device name
            // the XR subsystem reports.
            GameObject prefab = controllerPrefabs.Find(controller => controller.name == inputController.device.name);
            if (prefab) {
                if (!this.spawnedControllerInstantiate) {
                    spawnedController = Instantiate(prefab, transform);
                }
                this.spawnedControllerInstantiate = true;
            } else {
                Debug.LogError("Did not find corresponding controller model");
                if (!this.spawnedControllerInstantiate) {
                    spawnedController = Instantiate(controllerPrefabs[0], transform);
                }
                this.spawnedControllerInstantiate = true;
            }

            if (!this.spawnedHandModelInstantiate) {
                this.spawnedHandModel = Instantiate(this.handModelPrefab, transform);
            }
            this.spawnedHandModelInstantiate = true;
            handAnimator = this.spawnedHandModel.GetComponent<Animator>();
        }

        // Update is called once per frame
        void Update() {

            if (inputController == null || !inputController.device.isValid) {
                return;
            }

            // Start may run before the input controller has found its device, so spawning is
            // retried here once the device becomes valid.
            if (!this.spawnedControllerInstantiate || !this.spawnedHandModelInstantiate) {
                TryInitialize();
            }

            if (this.showController) {
                this.spawnedHandModel.SetActive(false);
                this.spawnedController.SetActive(true);
            } else {
                this.spawnedController.SetActive(false);
                this.spawnedHandModel.SetActive(true);
                UpdateHandAnimation();
            }
        }

        private void UpdateHandAnimation() {
            if (handAnimator == null) {
                return;
            }

            // Uses the raw float values rather than isSelected, so the hand animates smoothly from
            // 0 upward.
            handAnimator.SetFloat("Trigger", this.inputController.etatElementControlleurTrigger.valueF);
            handAnimator.SetFloat("Grip", this.inputController.etatElementControlleurGrip.valueF);
        }
    }
}
