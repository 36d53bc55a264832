// Stand-in for the publisher's SDK (Percent.CrossPromotion, Percent.UUIDLoader): cross-promotion prints; one UUID is kept for the device.
using System;

namespace Percent
{
    public static class CrossPromotion
    {
        public static void showAds() => Console.WriteLine("[cross promotion] shown");
        public static bool isInterstitialShowable() => true;
    }

    public static class UUIDLoader
    {
        static readonly string uuid = Guid.NewGuid().ToString();
        public static bool hasUUID() => true;
        public static string tryGetUUID() => uuid;
    }
}
