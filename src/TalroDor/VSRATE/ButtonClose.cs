/*
 * Click handler that asks RateUsManager to hide the rating windows.
 */
using UnityEngine;

namespace TalroDor.VSRATE{
	public class ButtonClose : MonoBehaviour {

		public void OnClickedClose() {
			RateUsManager.HideRateUsWindows ();
		}

	}
}
