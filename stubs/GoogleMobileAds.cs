// Stand-in for the Google Mobile Ads banner, which is not rebuilt: hiding it writes a line.
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public void Hide()
		{
			Console.WriteLine("Google Mobile Ads: banner hidden");
		}
	}
}
