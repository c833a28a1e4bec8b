using System.Linq;
using UnityEngine;

public class URLButton : MonoBehaviour {

	private string bundle;
	private string companyName;

	void Awake () {
		bundle = Application.bundleIdentifier;
	}

	/// <summary>
	/// For example "com.zalteza.app" gives "Publisher+Gamma"; an unlisted prefix leaves companyName
	/// unchanged, null if never set.
	/// </summary>
	void SetCompanyName () {

		// The publisher is named by the bundle id's first two dot-separated parts.
		switch (string.Join (".", bundle.Split ('.').Take (2))) {
			case "com.evrotro":
				companyName = "Publisher+Alpha";
				break;
			case "com.sellatia":
				companyName = "Publisher+Beta";
				break;
			case "com.zalteza":
				companyName = "Publisher+Gamma";
				break;
			case "com.renvezo":
				companyName = "Publisher+Delta";
				break;
			case "com.bridavan":
				companyName = "Publisher+Epsilon";
				break;
		}
	}

	public void FreeGamesBtn () {
		SetCompanyName ();
		if (Debug.isDebugBuild)
			Debug.Log (companyName);
		Application.OpenURL ("market://search?q=pub:" + companyName);
	}

	public void RateUs () {
		if (Debug.isDebugBuild)
			Debug.Log (bundle);
		Application.OpenURL ("market://details?id=" + bundle);
	}
}
