/*
 * Click handler that asks RateUsManager to open the rating link.
 */
using UnityEngine;

namespace TalroDor.VSRATE{
	public class ButtonRateUs : MonoBehaviour {

		public void OnClikedRateUs() {
			RateUsManager.OpenRateUsURL ();
		}
	}
}
