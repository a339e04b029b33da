// Stand-in for the Chartboost ad network SDK: showMoreApps prints and records the request.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static List<string> standInRequests = new List<string>();

        public static void showMoreApps(CBLocation location)
        {
            Console.WriteLine("[chartboost] more apps: " + location);
            standInRequests.Add(location.ToString());
        }

        internal static void Reset()
        {
            standInRequests.Clear();
        }
    }
}
