// Stand-in for the phone's vibrator: a vibration is a line on the console. Not the engine's code.
using System;

namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("(vibrate)");
    }
}
