using System;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    /// <summary>
    /// Turns the rig with a single dragging finger, ignoring touches that begin in the excluded
    /// zones or while either joystick is held.
    /// </summary>
    public class MyCam : PivotBasedCameraRig
    {
        // This script is designed to be placed on the root object of a camera rig,
        // comprising 3 gameobjects, each parented to the next:

        // 	Camera Rig
        // 		Pivot
        // 			Camera

        private const float k_LookDistance = 100f; // How far in front of the camera the camera rig should look.

        public static MyCam Instance;

        [SerializeField] private bool m_LockCursor = false; // Whether the cursor should be hidden and locked.
        [SerializeField] private bool m_VerticalAutoReturn = false; // set wether or not the vertical axis auto returns
        public float startLookAngle;
        private float m_LookAngle;                    // The rig's y axis rotation.
        private float m_TiltAngle;                    // The pivot's x axis rotation.
        private Vector3 m_PivotEulers;
        private Quaternion m_PivotTargetRot;
        private Quaternion m_TransformTargetRot;
        private float smoothX;
        private float smoothY;
        private float smoothXvelocity;
        private float smoothYvelocity;
        bool isTouch;
        int touchId;
        public float relativeMouseSencity;
        Vector2 lastPosition;
        public Camera cam;
        public ProtectCameraFromWallClip camScript;
        bool isZoom;
        public int zoomLevel;
        public ZoomStats[] zooms;
        EasyJoystick easyJoystick;
        Rect[] noTouchZones = new Rect[2];

        [SerializeField] private float m_MoveSpeed = 1f; // How fast the rig will move to keep up with the target's position.
        [Range(0f, 10f)] [SerializeField] private float m_TurnSpeed = 1.5f; // How fast the rig will rotate from user input.
        [SerializeField] private float m_TurnSmoothing = 0.1f; // How much smoothing to apply to the turn input, to reduce mouse-turning jerkiness
        [SerializeField] private float m_TiltMax = 75f; // The maximum value of the x axis rotation of the pivot.
        [SerializeField] private float m_TiltMin = 45f; // The minimum value of the x axis rotation of the pivot.
        [SerializeField] private bool _autoreturn = false;

		protected override void Awake()
        {
            base.Awake();
            // The last rig to wake becomes the static instance.
            Instance = this;
            Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
            Cursor.visible = !m_LockCursor;
            m_PivotEulers = m_Pivot.rotation.eulerAngles;

            m_PivotTargetRot = m_Pivot.transform.localRotation;
            m_TransformTargetRot = transform.localRotation;

            // Height over width scales vertical drag: 1080 over 1920 gives 0.5625, so a vertical
            // swipe turns less than an equal horizontal one in landscape.
            screenAspect = (float)Screen.height / Screen.width;
            m_LookAngle = startLookAngle;

            // Zones are in screen pixels and only checked when a touch begins.
            noTouchZones[0] = new Rect(0, 0, 0.25f * Screen.width, 0.25f * Screen.width);
            noTouchZones[1] = new Rect(0.85f * Screen.width, 0, 0.25f * Screen.width, 0.6f * Screen.width);
        }


        private void Start()
        {
            foreach (var item in zooms)
            {
                // Dividing by screen width keeps turn per fraction of screen equal across
                // resolutions: 300 over 1920 gives 0.15625.
                item.mouseSensity = item.relativeMouseSencity / Screen.width;
            }

            // Every start resets to the first zoom entry.
            zoomLevel = 0;
            SetCam(zoomLevel);
        }

        public void SetPovs(Transform pov, int i)
        {
            // i must be a valid index into zooms.
            zooms[i].pointOfView = pov;
        }
        /// <summary>
        /// This value, not the per-zoom one, scales touch deltas in HandleRotationMovement.
        /// </summary>
        float mouseSensity = 0.15f;
        float screenAspect = 1;

        protected void Update()
        {
            HandleRotationMovement();
            if (m_LockCursor && Input.GetKeyDown(KeyCode.Escape))
            {
                Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
                Cursor.visible = !m_LockCursor;
            }
        }

        private void OnDisable()
        {
            // Releases the cursor so a locked cursor never outlives the rig.
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

		
        protected override void FollowTarget(float deltaTime)
        {
            // Lerp clamps t to 0..1, so at speed 1 and 60 fps the rig closes about 1.7% of the gap
            // per frame, and snaps once deltaTime times speed reaches 1.
            if (m_Target == null) return;
            // Move the rig towards target position.
			transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);
        }


        private void HandleRotationMovement()
        {
            // With time stopped, input is skipped so the camera freezes while paused.
            if (Time.timeScale < float.Epsilon)
                return;
            
			// Read the user input
			float x = 0;
			float y = 0;
            if (_autoreturn)
            {
                // Fixed targets replace any input, and the early return skips the tilt and
                // look-angle update.
                m_PivotTargetRot = Quaternion.Euler(0.48f, 0.39f, 0.26f);
                m_TransformTargetRot = Quaternion.Euler(0.000f, 0.938f, 0.000f);

                m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot, m_TurnSmoothing * Time.deltaTime);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
                return;
            }
            else
            {
           
                if (isTouch)
                {
                    // Cleared each frame and set again only while the tracked finger is still
                    // down.
                    isTouch = false;
                    // Any joystick in use ends the camera drag.
                    if (Input.touchCount > 0 && DataView.Instance.gasJoystick.JoystickTouch == Vector2.zero && DataView.Instance.torqueJoystick.JoystickTouch == Vector2.zero)
                    {
                        Touch[] myTouches = Input.touches;
                        for (int i = 0; i < myTouches.Length; i++)
                        {
                            if (myTouches[i].fingerId == touchId)
                            {
                                if (myTouches[i].phase != TouchPhase.Ended)
                                {
                                    isTouch = true;

                                    // Delta since the previous frame; storing the position makes
                                    // the next delta incremental.
                                    Vector2 touchField = myTouches[i].position - lastPosition;
                                    lastPosition = myTouches[i].position;
                                    touchField *= mouseSensity;
                                    x = touchField.x;
                                    y = touchField.y * screenAspect;
                                }
                                // Stops at the tracked finger even when it has ended, which drops
                                // the drag.
                                break;
                            }
                        }
                    }
                  
                }
                else
                {
                    // Only one finger is tracked: the first that begins outside both zones.
                    if (Input.touchCount > 0)
                    {
                        Touch[] myTouches = Input.touches;
                        for (int i = 0; i < myTouches.Length; i++)
                        {
                            if (myTouches[i].phase == TouchPhase.Began)
                            {
                                bool check = true;
                                foreach (Rect zone in noTouchZones)
                                {
                                    if (zone.Contains(myTouches[i].position))
                                    {
                                        check = false;
                                    }
                                }
                                if (check)
                                {
                                    isTouch = true;
                                    touchId = myTouches[i].fingerId;
                                    lastPosition = myTouches[i].position;
                                    // x and y stay zero on the frame a drag starts, since the last
                                    // position was just set.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
				

			// Adjust the look angle by an amount proportional to the turn speed and horizontal input.
			if (m_TurnSmoothing > 0)
			{
				// With smoothing 0.1 at 60 fps, t is about 0.0017, so input is heavily damped.
				smoothX = Mathf.Lerp(smoothX, x,m_TurnSmoothing*Time.deltaTime);
				smoothY = Mathf.Lerp(smoothY, y, m_TurnSmoothing*Time.deltaTime);
			}
			else
			{
				smoothX = x;
				smoothY = y;
			}
			
			// The look angle is never wrapped and keeps growing with continued turning.
			m_LookAngle += smoothX * m_TurnSpeed;

			m_TransformTargetRot = Quaternion.Euler(0f, m_LookAngle, 0f);
           

			// Lerp clamps, so any y of magnitude 1 or more gives full tilt.
			if (m_VerticalAutoReturn)
			{
				// For tilt input, we need to behave differently depending on whether we're using mouse or touch input:
				// on mobile, vertical input is directly mapped to tilt value, so it springs back automatically when the look input is released
				// we have to test whether above or below zero because we want to auto-return to zero even if min and max are not symmetrical.
				m_TiltAngle = y > 0 ? Mathf.Lerp(0, -m_TiltMin, y) : Mathf.Lerp(0, m_TiltMax, -y);
			}
			else
			{
                // on platforms with a mouse, we adjust the current angle based on Y mouse input and turn speed
                m_TiltAngle -= y * m_TurnSpeed;
                // and make sure the new value is within the tilt range
                m_TiltAngle = Mathf.Clamp(m_TiltAngle, -m_TiltMin, m_TiltMax);
            }

          
            // Tilt input around X is applied to the pivot (the child of this object)
            m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);

            // Both rotations use the same t, so pivot and rig ease together.
            if (m_TurnSmoothing > 0)
            {
                m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot, m_TurnSmoothing * Time.deltaTime);
                transform.localRotation = Quaternion.Slerp(transform.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
            }
            else
            {
                m_Pivot.localRotation = m_PivotTargetRot;
                transform.localRotation = m_TransformTargetRot;
            }

            // Recorded after this frame's rotation is applied.
            lastCameraPosition = m_Cam.position;
            lastCameraForward = m_Cam.forward;
        }
       
        public void Zoom()
        {
            zoomLevel += 1;
            // Cycles and wraps: with three zooms, 0, 1, 2, 0.
            if (zoomLevel >= zooms.Length)
                zoomLevel = 0;
            SetCam(zoomLevel);
     
        }

        public void SetCam(int zoomLvl)
        {
            mouseSensity = zooms[zoomLvl].mouseSensity;
            m_Pivot.localPosition = new Vector3(0, zooms[zoomLvl].pivotHeight, 0);
            m_Cam.localPosition = new Vector3(0, 0, -zooms[zoomLvl].camDistance);
            cam.fieldOfView = zooms[zoomLvl].fildOfView;
        }
    }
}
