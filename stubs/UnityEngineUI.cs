// Stand-ins for Unity's UI text and XR settings.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static string loadedDeviceName = "";
        public static bool enabled;

        public static void LoadDeviceByName(string deviceName) => loadedDeviceName = deviceName;
    }
}
