using AppodealAds.Unity;
using AppodealAds.Unity.Android;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdsTests
{
    [Fact] // job 20
    public void The_factory_builds_the_Android_ad_client()
    {
        Assert.IsType<AndroidAppodealClient>(AppodealAdsClientFactory.GetAppodealAdsClient());
    }
}
