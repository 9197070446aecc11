using UnityEngine;
using MeldeLia;

public class PrivadorInit : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
         InitAdCalls();
    }

    /// <summary>
    /// Requests both splash and non-splash interstitials so either can be shown later in the scene.
    /// </summary>
    void InitAdCalls()
    {
        Privador.Ads.Instance.RequestInterstitial(true);
        Privador.Ads.Instance.RequestInterstitial(false);
        Privador.Ads.Instance.RequestRewardVideo();
    }
}
