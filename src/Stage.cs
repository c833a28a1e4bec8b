/*
 * Another stage-release component: RemoveStage drops this object under gravity, puts out its fire
 * and unparents it. In Earth Scene it also frees both side stages without gravity and pushes them
 * down and back with a torque.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage : MonoBehaviour
{
    public GameObject Fire;
    public enum StageTypes
    {
        First,
        Second
    }
    public StageTypes stageType;

    public GameObject leftStage;
    public GameObject rightStage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void RemoveStage()
    {
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;
        // Needs a child named "Fire" under this object.
        transform.Find("Fire").gameObject.SetActive(false);
        transform.SetParent(null);

        if(SceneManager.GetActiveScene().name == "Earth Scene")
        {
            rightStage.GetComponent<Rigidbody>().useGravity = false;
            rightStage.GetComponent<Rigidbody>().isKinematic = false;
            // Both side stages get the same force and torque, so they leave together in one
            // direction.
            rightStage.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(3, -1000, -30));
            rightStage.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0f, 0.2f, 0.5f));

            leftStage.GetComponent<Rigidbody>().useGravity = false;
            leftStage.GetComponent<Rigidbody>().isKinematic = false;
            leftStage.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(3, -1000, -30));
            leftStage.GetComponent<Rigidbody>().AddRelativeTorque(new Vector3(0f, 0.2f, 0.5f));
        }

    }

    public void SetActiveFire(bool isActive)
    {
        Fire.SetActive(isActive);
    }
    
}
