// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network here; an ad is
// ready unless a test says not, and showing one prints that it was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        internal static bool ready = true;

        public static bool IsReady()
        {
            return ready;
        }

        public static void Show()
        {
            Console.WriteLine("Advertisement: an ad is shown");
        }
    }
}
