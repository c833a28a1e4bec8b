/*
 * Hides the system cursor and draws crosshairTexture centred on the mouse in each GUI pass.
 */
using UnityEngine;

public class Crosshair : MonoBehaviour {

    public Texture2D crosshairTexture;

    // Use this for initialization
    void Start () {
        Cursor.visible = false;
    }
	
	void OnGUI ()
	{
	    Vector3 mousePosition = Input.mousePosition;
	    // Mouse y counts up from the bottom but GUI y counts down from the top, so y is flipped
	    // before half the texture size is subtracted.
	    Rect position = new Rect (mousePosition.x - (crosshairTexture.width * 0.5f),
	                    (Screen.height - mousePosition.y) - (crosshairTexture.height * 0.5f),
	                    crosshairTexture.width,
	                    crosshairTexture.height
	    );
	    GUI.DrawTexture (position, crosshairTexture);
	}
}
