// Stand-in for Unity Ads (UnityEngine.Advertisements). There is no ad network here: an ad is always ready, and
// showing one writes a line to standard output.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool IsReady()
		{
			return true;
		}

		public static void Show()
		{
			Console.WriteLine("ad: Unity Ads video shown");
		}
	}
}
