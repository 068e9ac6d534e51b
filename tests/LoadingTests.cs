/*
 * Drives the loading level and the menu level through the LevelTest harness, advancing simulated
 * time with Engine.Run and checking the loading timer and level switch, the music player's volumes
 * and mute, and the settings panel slide.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Levels;

public class LoadingTests : LevelTest
{
	[Fact]
	public void LoadingScreenLoadsTheBannerThenTheMenuAfterItsTime ()
	{
		Play (0);
		TimerLoading timer = Find<TimerLoading> ("Timer");
		Assert.True (SA_Singleton<GooglePlayConnection>.instance.connected);
		Assert.False (AdService.banners["LevelStart"]);
		// At 1.9 s the level is still 0 and the timer's sound hasn't started, but after 0.2 s more
		// (2.1 s in all) both have changed, so the switch falls between those two times.
		Engine.Run (1.9f);
		Assert.False (timer.source.isPlaying);
		Assert.Equal (0, Application.loadedLevel);
		Engine.Run (0.2f);
		Assert.True (timer.source.isPlaying);
		Assert.Equal (1, Application.loadedLevel);
		Assert.NotNull (GameObject.Find ("Shop"));
		Assert.NotNull (GameObject.Find ("Banner"));
		Assert.Null (GameObject.Find ("Timer"));
	}

	[Fact]
	public void OneMusicPlayerLivesOnWithItsLevelAndPauseVolumes ()
	{
		Play (0);
		AudioSource music = MusicManage.instance.audio;
		Assert.Equal (0.6f, music.volume);
		Engine.Run (2.2f);
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1f, music.volume);
		MusicManage.instance.SetVolumeMod (0);
		// Mod 0 takes the menu volume of 1 down to a third, and precision 4 absorbs float
		// rounding.
		Assert.Equal (1 / 3f, music.volume, 4);
		MusicManage.instance.SetVolumeMod (2);
		Assert.Equal (1f, music.volume);
		// Back on the loading level, its own copy destroys itself.
		MusicManage.instance.gameObject.name = "Kept";
		Play (0);
		Assert.Null (GameObject.Find ("Music"));
		Assert.Same (music, MusicManage.instance.audio);
		Assert.Equal (0.6f, music.volume);
	}

	[Fact]
	public void MusicToggleSavesAndAppliesTheMute ()
	{
		Play (0);
		MusicManage.instance.SaveMute (true);
		Assert.True (MusicManage.instance.audio.mute);
		Assert.Equal (1, PlayerPrefs.GetInt ("MuteMusic"));
		MusicManage.instance.SaveMute (false);
		Assert.False (MusicManage.instance.audio.mute);
		Assert.Equal (0, PlayerPrefs.GetInt ("MuteMusic"));
	}

	[Fact]
	public void SettingsPanelSlidesToFinishWhileOnAndBackWhenOff ()
	{
		Play (1);
		RectTransform panel = Find<RectTransform> ("Settings");
		Toggle toggle = Find<Toggle> ("SettingsToggle");
		toggle.isOn = true;
		Engine.Run (1);
		Assert.InRange (panel.anchoredPosition.y, -300, -290);
		toggle.isOn = false;
		Engine.Run (1);
		Assert.InRange (panel.anchoredPosition.y, -10, 0);
	}
}
