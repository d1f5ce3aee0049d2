// Stand-in for the Heyzap ads plugin: starting it only says so.
using System;

namespace Heyzap {
	public static class HeyzapAds {
		public const int FLAG_NO_OPTIONS = 1;
		public static void Start(string publisherId, int flags) => Console.WriteLine("ads started for " + publisherId);
	}
}
