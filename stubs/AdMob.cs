// Stand-in for the AdMob banner, an ad service: shows nothing, only keeps whether a banner is on.
using UnityEngine;

public class AdMob : MonoBehaviour
{
    public static AdMob Instance;

    public bool bannerShown;

    void Awake()
    {
        Instance = this;
    }

    public void ShowNormalBanner() => bannerShown = true;

    public void HideNormalBanner() => bannerShown = false;
}
