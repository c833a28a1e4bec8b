// Stand-in for the VSRATE rating asset's manager: shows and hides its rating window, and opens the
// rate-us and e-mail links through Application.OpenURL.
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class RateUsManager : MonoBehaviour
    {
        public GameObject window;
        public string email;
        static RateUsManager instance;

        void Awake() { instance = this; }

        public static void ShowRateUs(bool show) { instance.window.SetActive(show); }
        public static bool RateUsIsVisible() { return instance.window.activeSelf; }
        public static void HideRateUsWindows() { ShowRateUs(false); }
        public static void OpenRateUsURL() { Application.OpenURL("market://details?id=" + Application.bundleIdentifier); }
        public static void SendEmail() { Application.OpenURL("mailto:" + instance.email); }
    }
}
