using UnityEngine;

namespace TalroDor.VSRATE{
	/// <summary>
	/// Rejects every UI raycast on this graphic and logs each point checked.
	/// </summary>
	public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter {

		public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
		{
			print ("screenPoint = " + screenPoint);
			return false;
		}
	}
}
