/*
 * Detaches the shuttle's booster stages when RemoveStage runs at orbit. Outside Earth Scene both
 * side stages are unparented, made physical without gravity, pushed and spun apart with mirrored
 * sideways force, and their fires put out. In Earth Scene this object itself is released to fall
 * under gravity with a small push.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShuttleStage : MonoBehaviour
{
    public GameObject Fire;
    public GameObject leftStage;
    public GameObject rightStage;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void RemoveStage()
    {
        if (SceneManager.GetActiveScene().name != "Earth Scene")
        {
            // Unparenting first lets each stage move on its own rigidbody instead of with the
            // shuttle.
            leftStage.transform.SetParent(null);
            rightStage.transform.SetParent(null);
            leftStage.GetComponent<Rigidbody>().useGravity = false;
            leftStage.GetComponent<Rigidbody>().isKinematic = false;
            // The z components, 3 here and -3 for the right stage, send the two stages to opposite
            // sides.
            leftStage.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(3, 1000, 3));
            leftStage.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0f, 4, 15));
            leftStage.transform.Find("Fire").gameObject.SetActive(false);
            rightStage.GetComponent<Rigidbody>().useGravity = false;
            rightStage.GetComponent<Rigidbody>().isKinematic = false;
            rightStage.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(3, 1000, -3));
            rightStage.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0f, 10, 5));
            rightStage.transform.Find("Fire").gameObject.SetActive(false);
        }
        else
        {
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            transform.SetParent(null);
            GetComponent<Rigidbody>().AddRelativeForce(new Vector3(3, 5, -30));
            GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0f, 0.2f, 0.5f));
        }
        
    }

    public void SetActiveFire(bool isActive)
    {
        // Shows or hides the Fire object assigned in the inspector.
        Fire.SetActive(isActive);
    }
}
