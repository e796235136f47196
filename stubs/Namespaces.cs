// Stand-in markers for namespaces of the Unity engine and the Play Games plug-in that the game only names in
// using lines; no member of them is used.
namespace UnityEngine.SceneManagement
{
    // Marker: only makes the namespace exist.
    public static class SceneManagementMarker { }
}

namespace UnityEngine.Advertisements
{
    // Marker: only makes the namespace exist.
    public static class AdvertisementsMarker { }
}

namespace UnityEngine.Purchasing
{
    // Marker: only makes the namespace exist.
    public static class PurchasingMarker { }
}

namespace UnityEngine.Apple.ReplayKit
{
    // Marker: only makes the namespace exist.
    public static class ReplayKitMarker { }
}

namespace GooglePlayGames.OurUtils
{
    // Marker: only makes the namespace exist.
    public static class OurUtilsMarker { }
}
