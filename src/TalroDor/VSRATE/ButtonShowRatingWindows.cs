/*
 * Button that toggles the rating windows and labels itself from their current visibility.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE{
	public class ButtonShowRatingWindows : MonoBehaviour {
		public Text text;

		/// <summary>
		/// The label is refreshed every frame, so it also follows changes made elsewhere.
		/// </summary>
		void Update() {
			SetText ();
		}

		public void OnClicked() {
			RateUsManager.ShowRateUs (!RateUsManager.RateUsIsVisible());
		}

		void SetText() {
			if (RateUsManager.RateUsIsVisible()) {
				text.text = "Hide Rating Windows";
			} else {
				text.text = "Show Rating Windows";
			}
		}

	}
}
