// Stand-in for Unity Standard Assets' camera rig: the follow-target base with FollowTarget called every
// frame, PivotBasedCameraRig that finds its pivot and camera, and ProtectCameraFromWallClip.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        [SerializeField] protected Transform m_Target;

        protected abstract void FollowTarget(float deltaTime);

        void LateUpdate() { FollowTarget(Time.deltaTime); }

        public virtual void SetTarget(Transform newTransform) { m_Target = newTransform; }
    }

    /// <summary>A rig of three objects: the rig, its child the pivot, and the pivot's child the camera.</summary>
    public abstract class PivotBasedCameraRig : AbstractTargetFollower
    {
        protected Transform m_Cam;
        protected Transform m_Pivot;
        protected Vector3 lastCameraPosition;
        protected Vector3 lastCameraForward;

        protected virtual void Awake()
        {
            m_Pivot = transform.GetChild(0);
            m_Cam = m_Pivot.GetChild(0);
        }
    }

    public class ProtectCameraFromWallClip : MonoBehaviour { }
}
