/*
 * A serializable set of camera values for one zoom setting, edited in the Inspector except for the
 * hidden sensitivity.
 */
using UnityEngine;

namespace UnityStandardAssets.Cameras {
    [System.Serializable]
    public class ZoomStats {
        public float relativeMouseSencity;

        [HideInInspector]
        public float mouseSensity;

        public float pivotHeight;
        public float camDistance;
        public float fildOfView;
        public Transform pointOfView;
    }
}
