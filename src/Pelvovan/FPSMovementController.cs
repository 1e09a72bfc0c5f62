/*
 * Moves a CharacterController rig from keyboard and mouse input on every physics step. Keys,
 * arrows and the scroll wheel set a forward and strafe speed, which is turned by the camera's yaw
 * and passed to Move. Other keys, or the mouse while the right button is held, set rotation deltas
 * that are added to the camera's Euler angles and written to the character. With gravity on, a
 * downward sphere cast decides whether fallingSpeed builds up or resets to zero. With head
 * following on, the capsule centre is first shifted under the camera. Start must run first so that
 * character is set.
 */
using UnityEngine;

namespace Pelvovan
{
        public class FPSMovementController: PelvovanMainClass
        {
            /// <summary>
            /// Fetched in Start from the same GameObject. FixedUpdate, CapsuleFollowHeadset and
            /// IsGrounded all dereference it.
            /// </summary>
            CharacterController character;

            public Camera FPSCamera;
            public bool activeGravity = true;
            public bool activeFollowHeadset = true;

            public float speed = 2f;
            /// <summary>
            /// Applied while either Shift key is held. It scales both the movement and the rotation
            /// deltas.
            /// </summary>
            public float speedMultiplicator = 5f;
            /// <summary>
            /// One scroll notch gives 2 * 10 = 20 forward or backward before speed and Shift
            /// scaling.
            /// </summary>
            public float speedMultiplicatorMouseScrollWheel = 10f;

            public float gravity = -9.81f;
            /// <summary>
            /// Vertical velocity, negative while falling. It builds up across steps and is zeroed
            /// when grounded or when gravity is off.
            /// </summary>
            float fallingSpeed;
            /// <summary>
            /// Only colliders on these layers count as ground for the sphere cast.
            /// </summary>
            public LayerMask groundLayer;

            void Start()
            {
                character = GetComponent<CharacterController>();
            }

            void FixedUpdate()
            {
                if (activeFollowHeadset)
                {
                    CapsuleFollowHeadset();
                }

                // Base magnitude for keyboard input. Each later check overwrites the speed, so
                // when several keys are held the last matching check wins: S beats W or Z, and D
                // beats Left Arrow.
                const float vitesseClavier = 2f;
                float forwardSpeed = 0f;
                float strafeSpeed = 0f;
                float upSpeed = 0f;
                float upDown = 0f;
                // AZERTY maps Z to forward, A to strafe left and Q to the negative y delta.
                // Otherwise W is forward, Q strafes left and A gives the negative y delta. S, E
                // and D act the same on both layouts.
                bool isAzerty = moteur.gestionDictionnaire.clavier == GestionDictionnaire.Clavier.AZERTY;
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    forwardSpeed = vitesseClavier;
                }
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    forwardSpeed = -vitesseClavier;
                }
                // The scroll wheel is checked after the arrow keys, so it overrides them. The Z, W
                // and S checks come after it and override the scroll wheel.
                if (Input.GetAxis("Mouse ScrollWheel") > 0f)
                {
                    forwardSpeed = vitesseClavier * speedMultiplicatorMouseScrollWheel;
                }
                if (Input.GetAxis("Mouse ScrollWheel") < 0f)
                {
                    forwardSpeed = -vitesseClavier * speedMultiplicatorMouseScrollWheel;
                }

                if (Input.GetKey(KeyCode.Z) && isAzerty)
                {
                    forwardSpeed = vitesseClavier;
                }
                if (Input.GetKey(KeyCode.W) && !isAzerty)
                {
                    forwardSpeed = vitesseClavier;
                }
                if (Input.GetKey(KeyCode.S))
                {
                    forwardSpeed = -vitesseClavier;
                }
                if (Input.GetKey(KeyCode.A) && isAzerty)
                {
                    strafeSpeed = -vitesseClavier;
                }
                if (Input.GetKey(KeyCode.E))
                {
                    strafeSpeed = vitesseClavier;
                }
                if (Input.GetKey(KeyCode.Q) && !isAzerty)
                {
                    strafeSpeed = -vitesseClavier;
                }
                // upSpeed becomes the x component of rotationVector.
                if (Input.GetKey(KeyCode.PageUp))
                {
                    upSpeed = -1f;
                }
                if (Input.GetKey(KeyCode.PageDown))
                {
                    upSpeed = 1f;
                }

                // Despite its name, upDown becomes the y (yaw) component of rotationVector.
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    upDown = -1;
                }
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    upDown = 1;
                }
                if (Input.GetKey(KeyCode.Q) && isAzerty)
                {
                    upDown = -1;
                }
                if (Input.GetKey(KeyCode.D))
                {
                    upDown = 1;
                }
                if (Input.GetKey(KeyCode.A) && !isAzerty)
                {
                    upDown = -1;
                }

                // While the right mouse button is held, the mouse axes replace every key-based
                // rotation. Mouse Y is negated before it goes into the x angle.
                if (Input.GetMouseButton(1))
                {
                    upSpeed = -Input.GetAxis("Mouse Y");
                    upDown = Input.GetAxis("Mouse X");
                }

                // Local space: x is strafe and z is forward. No vertical movement comes from
                // input.
                Vector3 speedVector = new Vector3(strafeSpeed, 0, forwardSpeed);
                Vector3 rotationVector = new Vector3(upSpeed, upDown, 0);

                float speedMultipliCharac = 1f;

                if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
                    speedMultipliCharac = speedMultiplicator;
                }

                // Example with W and Shift at a 0.02 s step: (0,0,2) turned by the yaw, times 0.02
                // * speed 2 * 5, gives 0.4 units this step.
                if (speedVector != Vector3.zero)
                {
                    // Only the camera's yaw is used, so pitching the view never tilts the movement
                    // off the horizontal plane.
                    Vector3 movement = Quaternion.Euler(0, FPSCamera.transform.eulerAngles.y, 0) * speedVector;
                    character.Move(movement * Time.fixedDeltaTime * speed * speedMultipliCharac);
                }
                // fallingSpeed accumulates while airborne and is reset on the ground, so each fall
                // starts from rest.
                if (activeGravity && !IsGrounded())
                {
                    // The velocity is updated before the displacement. On the first airborne step
                    // fallingSpeed is -9.81 * 0.02 = -0.1962, and the move is -0.003924 units.
                    fallingSpeed += gravity * Time.fixedDeltaTime;
                    character.Move(Vector3.up * fallingSpeed * Time.fixedDeltaTime);
                }
                else
                {
                    fallingSpeed = 0;
                }

                if (rotationVector != Vector3.zero)
                {
                    // The deltas are not scaled by time, so the turn per step is fixed. A held
                    // arrow key adds 1 * 2 = 2 degrees per physics step, or 10 degrees with Shift.
                    rotationVector = rotationVector * speed * speedMultipliCharac;
                    Quaternion finalRotation = Quaternion.Euler(
                        FPSCamera.transform.eulerAngles.x + rotationVector.x, 
                        FPSCamera.transform.eulerAngles.y + rotationVector.y, 
                        FPSCamera.transform.eulerAngles.z + rotationVector.z);
                    // The new rotation is built from the camera's current angles plus the deltas,
                    // then assigned to the character's transform.
                    character.transform.rotation = finalRotation;
                }

            }

            /// <summary>
            /// Puts the capsule centre under the camera's local x and z. The y value, height / 2 +
            /// skinWidth, keeps the capsule base skinWidth above the transform origin.
            /// </summary>
            void CapsuleFollowHeadset()
            {
                var pos = transform.InverseTransformPoint(FPSCamera.transform.position);
                character.center = new Vector3(pos.x, (character.height / 2f) + character.skinWidth, pos.z);
            }

            /// <summary>
            /// Casts a sphere with the capsule's radius straight down from the capsule centre in
            /// world space. Any hit on groundLayer within the distance counts as grounded.
            /// </summary>
            bool IsGrounded()
            {
                // Calculate sphere cast start and end points.
                Vector3 sphereCastOrigin = transform.TransformPoint(character.center);
                // With center.y = 1 the cast reaches 1.01, just past the capsule base, so contact
                // while standing still registers.
                float sphereCastHeight = character.center.y + 0.01f;

                // +0.01f to solve collision issues
                // https://gamedev.stackexchange.com/questions/115023/unity-characterontroller-isgrounded-giving-problems-when-just-standing

                bool grounded = Physics.SphereCast(sphereCastOrigin, character.radius, Vector3.down, out RaycastHit _, sphereCastHeight, groundLayer);
                // Any position at or below y = 0 counts as grounded whatever the cast found.
                // Falling stops accumulating once the transform reaches that height.
                if (transform.position.y <= 0) // failsafe -> notcheck collér
                {
                    grounded = true;
                }
                return grounded;
            }
        }
}
