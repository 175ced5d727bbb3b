// Stand-in for the Appodeal ad SDK, an ad service that is not rebuilt here. No member of the client
// is called, so none is written.
namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient { }
}

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : AppodealAds.Unity.Common.IAppodealAdsClient { }
}
