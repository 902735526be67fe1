// Stand-in for the rewarded-ad service: no ad is fetched or shown, the ad always counts as watched.
using System;

namespace Ads
{
	public static class RewardedAd
	{
		/// <summary>
		/// Shows a rewarded ad and reports whether it was watched to the end.
		/// </summary>
		public static bool Show()
		{
			Console.WriteLine("(stand-in rewarded ad shown and watched)");
			return true;
		}
	}
}
