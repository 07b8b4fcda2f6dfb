// Stand-in for the Heyzap ad service: it shows nothing, and says that an ad would show.
using System;

namespace Heyzap {
	public static class HZInterstitialAd {
		public static void Show () {
			Console.WriteLine ("[Heyzap] an interstitial ad would show now");
		}
	}
}
