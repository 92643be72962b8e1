// Stand-in for the StartApp banner-ad SDK: it keeps which banners show, so that the example and
// the tests can read them, and reaches no network.
using System.Collections.Generic;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public enum BannerType { AUTOMATIC }

        public enum BannerPosition { TOP }

        static bool initialised;
        public static HashSet<BannerPosition> banners = new HashSet<BannerPosition>();

        public static void init() => initialised = true;

        // A banner shows only once the SDK is initialised.
        public static void addBanner(BannerType type, BannerPosition position)
        {
            if (initialised)
            {
                banners.Add(position);
            }
        }

        public static void removeBanner(BannerPosition position) => banners.Remove(position);
    }
}
