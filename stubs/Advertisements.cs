// Plain stand-in for the Unity Ads service (UnityEngine.Advertisements): shows nothing, logs the
// placement asked for. Lets the game's scripts run under .NET.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show(string placementId)
        {
            Debug.Log("Advertisement.Show: " + placementId);
        }
    }
}
