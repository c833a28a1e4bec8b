/*
 * Hangar carousel that slides a row of ships left or right one slot at a time. Each move tweens
 * this RectTransform by the spacing between the first two ships, changes curIndex at once, updates
 * the hangar labels and shows or hides the arrow buttons. _isMoving blocks another move until the
 * one-second tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slider : MonoBehaviour
{
    public ShipData[] shipArr;
    public Button leftButton;
    public Button rightButton;

    /// <summary>
    /// Index of the ship in view; the buttons treat 0 as the first and 3 as the last.
    /// </summary>
    public int curIndex;


    private bool _isMoving = false;

    private void Start()
    {
        // The left arrow starts hidden.
        leftButton.gameObject.SetActive(false);
        Hangar.Instance.SetLabels(shipArr[curIndex].name);
    }

    private void Update()
    {
        
    }

    public void MoveLeft()
    {
        Debug.Log("1");
        if (!_isMoving)
        {
            Debug.Log("2");
            _isMoving = true;
            // The step is the x spacing of the first two ships, so the array needs at least two
            // entries with even spacing; moving left raises x.
            LeanTween.moveX(gameObject.GetComponent<RectTransform>(), transform.localPosition.x + Mathf.Abs(shipArr[0].transform.localPosition.x - shipArr[1].transform.localPosition.x), 1f).setOnComplete(() =>
            {
                _isMoving = false;
                Debug.Log("3");
            });
            curIndex--;
            Hangar.Instance.SetLabels(shipArr[curIndex].name);
            ButtonController();
        }
        
    }
    public void MoveRight()
    {
        if (!_isMoving)
        {
            _isMoving = true;
            LeanTween.moveX(gameObject.GetComponent<RectTransform>(), transform.localPosition.x - Mathf.Abs(shipArr[0].transform.localPosition.x - shipArr[1].transform.localPosition.x), 1f).setOnComplete(() =>
            {
                _isMoving = false;
                Debug.Log("6");
            });
            curIndex++;
            Hangar.Instance.SetLabels(shipArr[curIndex].name);
            ButtonController();
        }
    }

    private void ButtonController()
    {
        // At an end only that side's button is hidden and the other keeps its state; from index 1
        // to 0 the right arrow stays visible.
        if (curIndex == 0)
        {
            leftButton.gameObject.SetActive(false);
        }
        else if (curIndex == 3)
        {
            rightButton.gameObject.SetActive(false);
        }
        else
        {
            leftButton.gameObject.SetActive(true);
            rightButton.gameObject.SetActive(true);
        }
    }
}
