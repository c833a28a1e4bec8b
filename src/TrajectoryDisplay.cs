/*
 * Stratosphere-only course hints: a wrong-way arrow that tilts with distance and a correct-angle
 * text whose alpha pulses. Outside Stratosphere TextPingPong and RotatePlot do nothing, and
 * CancelInvoke stops the pulse and hides the text at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TrajectoryDisplay : MonoBehaviour
{
    public Transform wrongWay;
    public Text correctAngle;
    public bool isWrongWay;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TextPingPong()
    {
        // The isTweening check stops a second pulse from stacking on a running one.
        if(SceneManager.GetActiveScene().name == "Stratosphere" && !LeanTween.isTweening(correctAngle.gameObject))
        {
            LeanTween.alphaText(correctAngle.rectTransform, 1f, 0.6f).setLoopPingPong().setOnComplete(() => {
                // The pulse restarts from the completion callback only while isWrongWay is true.
                if (isWrongWay)
                {
                    TextPingPong();
                }
            });
        }

    }

    public void RotatePlot(float distance, int direction)
    {
        if (SceneManager.GetActiveScene().name == "Stratosphere")
        {
            var angle = 0f;

            // Bands are open at both ends: distance 250 gives 3, and direction -1 turns that to -3
            // degrees over one second. Exactly 100, exactly 400 or 0 and below leave the angle at
            // 0.
            if (distance > 0 && distance < 100)
            {
                angle = 0f;
            }
            else if (distance > 100 && distance < 400)
            {
                angle = 3f;
            }
            else if (distance > 400)
            {
                angle = 7f;
            }


            LeanTween.rotateZ(wrongWay.gameObject, angle * direction, 1f);
        }

    }

    public void CancelInvoke()
    {
        LeanTween.cancel(correctAngle.gameObject);
        // A zero-length tween to alpha 0 hides the text immediately.
        LeanTween.alphaText(correctAngle.rectTransform, 0f, 0f);
    }
}
