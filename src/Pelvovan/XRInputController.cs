/*
 * Polls six inputs of one XR controller and turns their state into a readable checklist.
 * XRInputController picks the first device that matches the configured characteristics. It wraps
 * six common usages in XRInputControllerFeature objects, each bound to one value type. Each frame
 * every feature stores its raw value, a pressed flag and a latch that stays set once the input has
 * been used. The feature fields are only assigned once a valid device is found, so other
 * components should read them only while device.isValid is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR;

namespace Pelvovan {
    /// <summary>
    /// The constructor overload chosen decides which of the three usage fields is meaningful and
    /// records that in typeOfInput, and every method branches on that tag.
    /// </summary>
    [System.Serializable]
    public class XRInputControllerFeature {
        private enum TYPEOFINPUT {
            BOOLEAN,
            FLOAT,
            VECTOR2,
        }

        public bool isSelected;
        /// <summary>
        /// Set on the first update where the input counts as pressed; nothing in this class sets it
        /// back to false, so it records that the input has worked at least once.
        /// </summary>
        public bool isUsedOneTime;
        private TYPEOFINPUT typeOfInput;
        private InputDevice device;
        private InputFeatureUsage<bool> inputFeatureUsageB;
        private InputFeatureUsage<float> inputFeatureUsageF;
        private InputFeatureUsage<Vector2> inputFeatureUsageV;
        public bool valueB;
        public float valueF;
        public Vector2 valueV = Vector2.zero;

        public XRInputControllerFeature(InputDevice _device, InputFeatureUsage<bool> _inputFeatureUsage) {
            device = _device;
            inputFeatureUsageB = _inputFeatureUsage;
            typeOfInput = TYPEOFINPUT.BOOLEAN;
        }

        public XRInputControllerFeature(InputDevice _device, InputFeatureUsage<float> _inputFeatureUsage) {
            device = _device;
            inputFeatureUsageF = _inputFeatureUsage;
            typeOfInput = TYPEOFINPUT.FLOAT;
        }

        public XRInputControllerFeature(InputDevice _device, InputFeatureUsage<Vector2> _inputFeatureUsage) {
            device = _device;
            inputFeatureUsageV = _inputFeatureUsage;
            typeOfInput = TYPEOFINPUT.VECTOR2;
        }

        public void update() {
            // Each branch needs both the matching type and a successful read; a failed read drops
            // through the other type checks to the final else, which clears isSelected.
            if (typeOfInput == TYPEOFINPUT.BOOLEAN && device.TryGetFeatureValue(inputFeatureUsageB, out valueB)) {
                isSelected = valueB;
                if (isSelected) {
                    isUsedOneTime = true;
                }
            } else if (typeOfInput == TYPEOFINPUT.FLOAT && device.TryGetFeatureValue(inputFeatureUsageF, out valueF)) {
                // Analog values count as pressed only above 0.1, so a resting trigger reading 0.05
                // is not selected while 0.3 is.
                isSelected = valueF > 0.1f;
                if (isSelected) {
                    isUsedOneTime = true;
                }
            } else if (typeOfInput == TYPEOFINPUT.VECTOR2 && device.TryGetFeatureValue(inputFeatureUsageV, out valueV)) {
                // Any non-zero stick deflection counts here; the movement code applies its own
                // dead zone.
                isSelected = valueV != Vector2.zero;
                if (isSelected) {
                    isUsedOneTime = true;
                }
            } else {
                this.isSelected = false;
            }
        }

        public string getName() {
            if (typeOfInput == TYPEOFINPUT.BOOLEAN) {
                return inputFeatureUsageB.name;
            } else if (typeOfInput == TYPEOFINPUT.FLOAT) {
                return inputFeatureUsageF.name;
            } else if (typeOfInput == TYPEOFINPUT.VECTOR2) {
                return inputFeatureUsageV.name;
            }
            return "NA";
        }

        public string getValue() {
            if (typeOfInput == TYPEOFINPUT.BOOLEAN) {
                return "[" + (this.valueB ? "T" : "F") + "]";
            } else if (typeOfInput == TYPEOFINPUT.FLOAT) {
                // Uses the same 0.1 threshold as update, so a reading of 0.05 prints as [0] while
                // 0.6 prints as [0.6].
                return "[" + (this.valueF > 0.1f ? this.valueF : 0f) + "]";
            } else if (typeOfInput == TYPEOFINPUT.VECTOR2) {
                return "" + this.valueV;
            }
            return "NA";
        }

        public string getTestEtat() {
            string str = getName() + " : ";
            if (!isUsedOneTime) {
                str += "press it please";
            } else {
                str += getValue() + " OK !";
            }
            return str + "\n";
        }
    }

    public class XRInputController : MonoBehaviour {
        [HideInInspector]
        public XRInputControllerFeature etatElementControlleurPrimaryButton;
        [HideInInspector]
        public XRInputControllerFeature etatElementControlleurSecondaryButton;
        [HideInInspector]
        public XRInputControllerFeature etatElementControlleurTrigger;
        [HideInInspector]
        public XRInputControllerFeature etatElementControlleurPrimary2DAxis;
        [HideInInspector]
        public XRInputControllerFeature etatElementControlleurPrimary2DAxisClick;
        [HideInInspector]
        public XRInputControllerFeature etatElementControlleurGrip;

        [HideInInspector]
        public InputDevice device;
        public InputDeviceCharacteristics inputDeviceCharacteristics;

        void Start() {
            TryInitialize();
        }

        /// <summary>
        /// Logs every matching device and keeps the first; if none match, device keeps its previous
        /// value, and an invalid device returns before any feature is created.
        /// </summary>
        private void TryInitialize() {
            var devices = new List<InputDevice>();
            InputDevices.GetDevicesWithCharacteristics(inputDeviceCharacteristics, devices);
            foreach (var item in devices) {
                Debug.Log(item.name + " " + item.characteristics);
            }
            if (devices.Count > 0) {
                device = devices[0];
            }

            if (!device.isValid) {
                return;
            }
            // All six features share one device handle and are rebuilt together on each successful
            // run, which also starts their latches over at false.
            this.etatElementControlleurPrimaryButton = new XRInputControllerFeature(device, CommonUsages.primaryButton);
            this.etatElementControlleurSecondaryButton = new XRInputControllerFeature(device, CommonUsages.secondaryButton);
            this.etatElementControlleurTrigger = new XRInputControllerFeature(device, CommonUsages.trigger);
            this.etatElementControlleurPrimary2DAxis = new XRInputControllerFeature(device, CommonUsages.primary2DAxis);
            this.etatElementControlleurPrimary2DAxisClick = new XRInputControllerFeature(device, CommonUsages.primary2DAxisClick);
            this.etatElementControlleurGrip = new XRInputControllerFeature(device, CommonUsages.grip);
        }

        // Update is called once per frame
        void Update() {
            // While no valid device is held, each frame retries the lookup and skips polling.
            if (!device.isValid) {
                TryInitialize();
                return;
            }

            this.etatElementControlleurPrimary2DAxis.update();
            this.etatElementControlleurPrimary2DAxisClick.update();
            this.etatElementControlleurTrigger.update();
            this.etatElementControlleurGrip.update();
            this.etatElementControlleurPrimaryButton.update();
            this.etatElementControlleurSecondaryButton.update();
        }

        /// <summary>
        /// The closing message needs the click, trigger, grip and both buttons to have each been
        /// used once; the stick axis is listed but is not part of that condition.
        /// </summary>
        public string GetEtatControlleur() {
            var str = "";
            str += this.etatElementControlleurPrimary2DAxis.getTestEtat();
            str += this.etatElementControlleurPrimary2DAxisClick.getTestEtat();
            str += this.etatElementControlleurTrigger.getTestEtat();
            str += this.etatElementControlleurGrip.getTestEtat();
            str += this.etatElementControlleurPrimaryButton.getTestEtat();
            str += this.etatElementControlleurSecondaryButton.getTestEtat();

            if (
                this.etatElementControlleurPrimary2DAxisClick.isUsedOneTime &&
                this.etatElementControlleurTrigger.isUsedOneTime &&
                this.etatElementControlleurGrip.isUsedOneTime &&
                this.etatElementControlleurPrimaryButton.isUsedOneTime &&
                this.etatElementControlleurSecondaryButton.isUsedOneTime) {
                str += "All is good !";
            }

            return str;
        }
    }
}
