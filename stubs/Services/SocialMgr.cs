// Stand-in for the store SDK, which is not rebuilt: opening the rating page writes a log line.
namespace Ixberex
{
    public class SocialMgr : TSingleton<SocialMgr>
    {
        public void OpenMarketRatePage()
        {
            Log.i("SocialMgr: open the store rating page");
        }
    }
}
