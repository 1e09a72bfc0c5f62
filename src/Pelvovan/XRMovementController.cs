/*
 * Moves an XR rig through a CharacterController at fixed time steps, using stick and click state
 * from an XRInputController. Start reads the CharacterController and XRRig from the same
 * GameObject. On each step the capsule can be resized under the headset. Stick input is filtered
 * per axis by a dead zone and turned to match the camera's yaw. Gravity is applied whenever a
 * sphere cast finds no ground.
 */
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;
using UnityEngine.XR;

namespace Pelvovan {
    public class XRMovementController : MonoBehaviour {
        public XRInputController inputController;

        public float speed = 2.0f;
        public float speedMultiplicator = 5.0f;
        [Header("Zone morte avant activation effective du mouvement. De 0 à 1, 0.5 conseillé")]
        public float deadZone = 0.5f;
        public float gravity = -9.81f;
        public float additionalHeight = 0.2f;

        private CharacterController character;
        private XRRig rig;
        private float fallingSpeed;

        public LayerMask groundLayer;

        public bool activeCapsuleFollowHeadset = true;
        public bool onlyFrontBottom;

        // Use this for initialization
        void Start() {
            character = GetComponent<CharacterController>();
            rig = GetComponent<XRRig>();
        }

        // Update is called once per frame
        void FixedUpdate() {

            if (this.activeCapsuleFollowHeadset == true) {
                CapsuleFollowHeadset();
            }

            // Use primaryAxis data to move the player.
            if (this.inputController.etatElementControlleurPrimary2DAxis.isSelected == true) {
                Vector2 inputAxis = inputController.etatElementControlleurPrimary2DAxis.valueV;

                Quaternion yawQuaternion = Quaternion.Euler(0, rig.cameraGameObject.transform.eulerAngles.y, 0);
                // Each axis is zeroed unless its magnitude exceeds deadZone: with 0.5, input (0.3,
                // 0.8) becomes (0, 0, 0.8), then is turned by the camera yaw so forward follows
                // the headset on the horizontal plane.
                Vector3 dest = yawQuaternion * new Vector3(Mathf.Abs(inputAxis.x) > deadZone ? inputAxis.x : 0, 0, Mathf.Abs(inputAxis.y) > deadZone ? inputAxis.y : 0);
                if (this.onlyFrontBottom) {
                    dest = yawQuaternion * new Vector3(0, 0, Mathf.Abs(inputAxis.y) > deadZone ? inputAxis.y : 0);
                }

                float speedMultiplicatorValue = 1f;
                if (this.inputController.etatElementControlleurPrimary2DAxisClick.isSelected == true) {
                    speedMultiplicatorValue = this.speedMultiplicator;
                }

                // With speed 2 and a fixed step of 0.02 s, that 0.8 push moves 0.032 units per
                // step, or 0.16 while the stick is clicked with the default multiplier of 5.
                character.Move(dest * Time.fixedDeltaTime * speed * speedMultiplicatorValue);
            }

            // Applying gravity
            if (!IsGrounded()) {
                // fallingSpeed grows while airborne and is reset when grounded, so each fall
                // starts from rest.
                fallingSpeed += gravity * Time.fixedDeltaTime;
                character.Move(Vector3.up * fallingSpeed * Time.fixedDeltaTime);
            } else {
                fallingSpeed = 0;
            }
        }

        private void CapsuleFollowHeadset() {
            // A camera 1.6 above the rig gives a capsule of height 1.8 centred at 0.9 plus
            // skinWidth, so its base sits skinWidth above the rig origin, under the head.
            character.height = rig.cameraInRigSpaceHeight + additionalHeight;
            Vector3 capsuleCenter = transform.InverseTransformPoint(rig.cameraGameObject.transform.position);
            character.center = new Vector3(capsuleCenter.x, character.height / 2 + character.skinWidth, capsuleCenter.z);
        }

        private bool IsGrounded() {
            Vector3 rayStart = transform.TransformPoint(character.center);
            // The cast starts at the capsule centre and reaches 0.01 past the centre's height, and
            // only colliders in groundLayer count as ground.
            float rayLength = character.center.y + 0.01f;

            RaycastHit hitInfo;
            return Physics.SphereCast(rayStart, character.radius, Vector3.down, out hitInfo, rayLength, groundLayer.value);
        }
    }
}
