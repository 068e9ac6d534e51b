// Stand-in for the ad service: it keeps each banner that is loaded and whether it shows; no ad is fetched.
using System.Collections.Generic;

public static class AdService
{
	// Banner name, and whether it shows.
	public static Dictionary<string, bool> banners = new Dictionary<string, bool> ();

	public static void LoadBanner (string name)
	{
		if (!banners.ContainsKey (name))
			banners[name] = false;
	}

	public static void ShowBanner (string name)
	{
		banners[name] = true;
	}
}
