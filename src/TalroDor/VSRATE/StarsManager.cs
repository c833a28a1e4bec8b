/*
 * Star rating widget in which clicking star num makes stars 0 to num opaque and the rest
 * transparent. It then reports num to subscribers through the static onNewratingEvent.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE{
	public class StarsManager : MonoBehaviour {

		public GameObject[] stars;


		public delegate void OnNewratingEventHandler(int index);
		public static event OnNewratingEventHandler onNewratingEvent;

		void Awake() {
			for (int i = 0; i < stars.Length; i++) {
				SetColorAlpha (stars [i], 0f);
			}
		}

		public void OnClicked(int num) {
			// For example, with five stars and num 2, stars 0 to 2 become opaque and 3 to 4
			// transparent. num must be below stars.Length.
			for(int i = 0; i <= num; i++) {
				SetColorAlpha (stars[i], 1f);
			}
			for(int j = num + 1; j < stars.Length; j++) {
				SetColorAlpha (stars[j], 0f);
			}

			if(onNewratingEvent != null) {
				onNewratingEvent (num);
			}
		}

		/// <summary>
		/// Each star needs an Image component, and only its alpha is changed.
		/// </summary>
		void SetColorAlpha(GameObject obj, float alpha) {
			Color col = obj.GetComponent<Image> ().color;
			col.a = alpha;
			obj.GetComponent<Image> ().color = col;
		}
	}
}
