using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts on a fresh engine and saved game, and plays the start's levels.
public abstract class LevelTest
{
	protected LevelTest ()
	{
		Engine.Reset ();
		Engine.levels = Levels.all;
		MusicManage.instance = null;
		BannerManage.instance = null;
		AndroidPopUp.shown = null;
		AdService.banners.Clear ();
		SA_Singleton<GooglePlayConnection>.instance.connected = false;
	}

	// Lays out the level and runs its first frame.
	protected static void Play (int level)
	{
		Application.LoadLevel (level);
		Engine.Run (0.04f);
	}
}
