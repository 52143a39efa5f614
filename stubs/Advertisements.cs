// Stand-in for the Unity Ads service, which is not rebuilt: a video is always ready, and showing one writes a line.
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
			Console.WriteLine("Unity Ads: video shown");
		}
	}
}
