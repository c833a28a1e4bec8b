using UnityEngine;
using UnityEngine.UI;

public class TargetLabel : MonoBehaviour
{
    public RectTransform label;
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        label = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(target.position);
    
        // Points behind the camera give negative z. Skipping them keeps the label from jumping to
        // a mirrored spot.
        if (screenPoint.z > 0)
        {
            screenPoint.z = 1f;
            transform.position = screenPoint;
        }

    }
}
