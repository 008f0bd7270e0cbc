// Stand-in for the ad service: no ads are fetched or drawn. Initialize makes an ad ready, and Show
// shows one for three seconds of game time, with a line on the console. Not the service's code.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;
        static double showingUntil = double.NegativeInfinity;

        public static bool isSupported => true;
        public static bool isShowing => Engine.now < showingUntil;
        public static void Initialize(string gameId) => ready = true;
        public static bool IsReady() => ready;

        public static void Show()
        {
            showingUntil = Engine.now + 3;
            Console.WriteLine("(ad shows)");
        }
    }
}
