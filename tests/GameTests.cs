/*
 * Checks the game level against the values Levels lays out. Each test seeds PlayerPrefs, lays out
 * level 2 through Play and Start, then drives the level by hand: it calls handlers, sends
 * OnTriggerEnter2D for touches and advances time with Engine.Run. It asserts on component state
 * read back. Start fills game, hero and body, so every test calls it before using them. Levels is
 * imported statically for Find, Land, Fall, Tap and the pickup names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Xunit;
using static Levels;

public class GameTests : LevelTest
{
	GameController game;
	PlayerManage hero;
	Rigidbody2D body;

	// Lays out the game level and runs it for the given seconds, after its start button if started.
	void Start (bool started = true, float seconds = 1)
	{
		Play (2);
		game = GameController.instance;
		hero = PlayerManage.instance;
		body = hero.GetBody ();
		// Left unstarted, the start panel stays up and the hero stands still.
		if (started)
			game.SetPlayMod (1);
		Engine.Run (seconds);
	}

	Collider2D Touch (string name)
	{
		Collider2D other = Find<Collider2D> (name);
		hero.gameObject.SendMessage ("OnTriggerEnter2D", other);
		return other;
	}

	[Fact]
	public void ScreenFitScalesAndPlacesXByTheAspectRatio ()
	{
		Start (false, 0.02f);
		// ScaleX 2 times the 1920 / 1080 aspect gives 2 * 16 / 9.
		Assert.Equal (2 * 16 / 9f, Find<Transform> ("Background").localScale.x, 4);
		ResolutionScript placed = new GameObject ("Placed").AddComponent<ResolutionScript> ();
		placed.isPosed = true;
		placed.PosX = 3;
		placed.PosY = 2;
		Engine.Run (0.02f);
		// PosX 3 is scaled the same way, 3 * 16 / 9 = 16 / 3, while PosY 2 is kept as it is.
		Assert.Equal (16 / 3f, placed.transform.position.x, 4);
		Assert.Equal (2, placed.transform.position.y);
	}

	[Fact]
	public void SortingLayerGoesOnTheParticlesElseOnTheRenderer ()
	{
		Start (false, 0.02f);
		Renderer plain = new GameObject ("Plain").AddComponent<Renderer> ();
		ParticlesSortingLayer sorting = plain.gameObject.AddComponent<ParticlesSortingLayer> ();
		sorting.sortingLayerName = "Back";
		sorting.sortingLayerId = 3;
		Engine.Run (0.02f);
		Assert.Equal ("Front", Find<Renderer> ("Dust").sortingLayerName);
		// Plain has no ParticleSystem, so the name, and the id as sortingOrder, land on its
		// Renderer.
		Assert.Equal ("Back", plain.sortingLayerName);
		Assert.Equal (3, plain.sortingOrder);
	}

	[Fact]
	public void TheHeroWearsTheOutfitWithItsBonusAndSpawnObject ()
	{
		// WearNumber 2 is the Banker, with no extra part, whose bonus turns on the emerald spawn.
		PlayerPrefs.SetInt ("WearNumber", 2);
		Start (false, 0.02f);
		Assert.Equal ("Banker0", Find<SpriteRenderer> ("HeroPart0").sprite.name);
		Assert.Equal ("Banker4", Find<SpriteRenderer> ("HeroPart4").sprite.name);
		Assert.Null (Find<SpriteRenderer> ("HeroPart5").sprite);
		Assert.NotNull (GameObject.Find ("BankerBonus"));
		Assert.True (SpawnController.instance.spawn[1].initialize);
	}

	[Fact]
	public void TheHeroRunsAfterTheStartUpToMaxSpeedOnTheGround ()
	{
		Start (false, 0.5f);
		Assert.Equal (0, body.velocity.x);
		Assert.True (hero.grounded);
		game.SetPlayMod (1);
		Engine.Run (0.1f);
		// moveForce 50 adds 1 per 0.02 s step, and 0.1 s is five steps.
		Assert.Equal (5, body.velocity.x, 4);
		Engine.Run (1);
		Assert.Equal (1, hero.speedFactor);
		hero.SetBodyVelocity (15, 0);
		Engine.Run (0.02f);
		// On the ground, 15 is cut back to maxSpeed 10.
		Assert.Equal (10, body.velocity.x);
		// In the air a higher speed stays.
		hero.SetRigidbodyPosition (hero.GetTransform ().position.x, 3);
		Engine.Run (0.02f);
		hero.SetBodyVelocity (15, 0);
		Engine.Run (0.02f);
		Assert.False (hero.grounded);
		Assert.Equal (15, body.velocity.x);
	}

	[Fact]
	public void JumpFromTheGroundAndOnceMoreInTheAirWithTheDoubleJump ()
	{
		Start ();
		game.Jump ();
		// jumpForce 700 * 0.02 with mass 1 gives 14.
		Assert.Equal (14, body.velocity.y, 4);
		Assert.Contains (hero.audio.clip, hero.soundsJump);
		Engine.Run (0.1f);
		hero.SetBodyVelocity (10, -1);
		game.Jump ();
		// In the air without a double jump, Jump leaves the set -1 untouched.
		Assert.Equal (-1, body.velocity.y);
		Land (hero);
		Touch ("dJump");
		game.Jump ();
		Engine.Run (0.1f);
		game.Jump ();
		Assert.True (hero.doubleJump);
		hero.SetBodyVelocity (10, -1);
		game.Jump ();
		Assert.Equal (-1, body.velocity.y);
		// The double jump lasts one second.
		Land (hero);
		Engine.Run (1);
		game.Jump ();
		Engine.Run (0.1f);
		hero.SetBodyVelocity (10, -1);
		game.Jump ();
		Assert.Equal (-1, body.velocity.y);
	}

	[Fact]
	public void RushPushesRightAndSpendsADash ()
	{
		Start ();
		Touch ("artRush");
		hero.Rush ();
		Assert.Equal (22, body.velocity.x, 4);
		Assert.True (hero.GetComponent<Animator> ().parameters["Rush"]);
		Assert.True (hero.pRush.isPlaying);
		Assert.Contains (hero.audio.clip, hero.soundsRush);
		// The artRush pickup gave one dash and the rush spent it.
		Assert.Equal ("0", Find<Text> ("Artefact3").text);
	}

	[Fact]
	public void TheCameraFollowsTheHeroOnX ()
	{
		Start (true, 2);
		hero.SetRigidbodyPosition (hero.GetTransform ().position.x, 3);
		Engine.Run (0.02f);
		Vector3 cam = Camera.main.transform.position;
		// Two seconds at up to 10 units a second carry the hero past x 10, and the camera keeps
		// its own y and z.
		Assert.True (cam.x > 10);
		Assert.Equal (hero.GetTransform ().position.x, cam.x);
		Assert.Equal (0, cam.y);
		Assert.Equal (-10, cam.z);
	}

	[Fact]
	public void PickupsRewardAndAreHidden ()
	{
		Start ();
		Collider2D[] picked = pickups.Select (Touch).ToArray ();
		Assert.All (picked, p => Assert.False (p.gameObject.activeSelf));
		// Double score from the first pickup on: 100 + 20 + 4 + 400.
		Assert.Equal (524, game.GetScore ());
		Assert.Equal ("155", game.coinsText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Emerald"));
		Assert.Equal ("1/1/1/1", Artefacts ());
		// robotFuel adds 10 to the starting 50.
		Assert.Equal (60, Find<JetPackButton> ("JetPack").fuel);
		Engine.Run (10);
		Collider2D rock = new GameObject ("Rock").AddComponent<BoxCollider2D> ();
		Collider2D gold = new GameObject ("Gold2") { tag = "Gold" }.AddComponent<BoxCollider2D> ();
		game.SetMultiplyCoins (2);
		Touch ("Rock");
		Touch ("Gold2");
		// Rock has no pickup tag, so it is neither hidden nor counted.
		Assert.True (rock.gameObject.activeSelf);
		// Gold scored 100 under the double score and now scores 50, so the 10 s run outlasted it.
		// Its 100 coins, doubled by the multiplier, take the 155 to 355.
		Assert.Equal (574, game.GetScore ());
		Assert.Equal (355, PlayerPrefs.GetInt ("TotalCoins"));
	}

	[Fact]
	public void TheJetpackThrustsWhileHeldAndFuelLasts ()
	{
		PlayerPrefs.SetInt ("Jetpack", 2);
		Start ();
		JetPackButton jet = Find<JetPackButton> ("JetPack");
		Assert.Equal (100, jet.maxFuel);
		jet.OnPointerDown (new PointerEventData ());
		Engine.Run (1);
		Assert.Equal (45, jet.fuel, 1);
		// The vertical speed is held at maxJetSpeed 5, and the run keeps x at maxSpeed 10.
		Assert.Equal (5, body.velocity.y);
		Assert.Equal (10, body.velocity.x);
		Assert.True (jet.particles.isPlaying);
		jet.OnPointerExit (new PointerEventData ());
		Assert.False (jet.particles.isPlaying);
		Assert.False (jet.audio.isPlaying);
		hero.SetBodyVelocity (10, 0);
		Engine.Run (0.1f);
		// With the thrust released and no gravity, the zeroed vertical speed stays 0.
		Assert.Equal (0, body.velocity.y);
		// An empty tank gives no thrust.
		jet.fuel = 0;
		jet.OnPointerDown (new PointerEventData ());
		Engine.Run (0.1f);
		Assert.Equal (0, body.velocity.y);
		Assert.True (jet.unavaible.enabled);
	}

	[Fact]
	public void DoubleCoinsAfterItsCooldownForItsLevelsTime ()
	{
		PlayerPrefs.SetInt ("DoubleCoins", 2);
		Start ();
		DCoinsButton button = Find<DCoinsButton> ("DoubleCoins");
		button.OnPointerDown (new PointerEventData ());
		// Right after the start the button is still cooling down, so the press is refused.
		Assert.Equal (1, game.GetMultiplyCoins ());
		Engine.Run (20);
		game.SetPlayMod (0);
		button.OnPointerDown (new PointerEventData ());
		Assert.Equal (1, game.GetMultiplyCoins ());
		game.SetPlayMod (1);
		button.OnPointerDown (new PointerEventData ());
		Touch ("Gold");
		// One Gold is worth 100 coins, doubled to 200.
		Assert.Equal (200, PlayerPrefs.GetInt ("TotalCoins"));
		// At level 2 the doubling lasts between 19.9 and 20.1 s.
		Engine.Run (19.9f);
		Assert.Equal (2, game.GetMultiplyCoins ());
		Engine.Run (0.2f);
		Assert.Equal (1, game.GetMultiplyCoins ());
	}

	[Fact]
	public void ReincarnationRevivesAsOftenAsItsLevelGives ()
	{
		PlayerPrefs.SetInt ("Reincarnation", 1);
		Start (true, 45);
		ReincarnationButton button = Find<ReincarnationButton> ("Reincarnation");
		Image border = Find<Image> ("ReincarnationBorder");
		button.OnPointerDown (new PointerEventData ());
		Assert.False (border.enabled);
		// Level 1 of Reincarnation gives two revives, counted down on the ReincarnationTimes text.
		for (int revive = 1; revive >= 0; revive--)
		{
			Fall (hero);
			Assert.Equal ("Press to go on!", Find<Text> ("GoOn").text);
			button.OnPointerDown (new PointerEventData ());
			Assert.False (game.gameOverPanel.activeSelf);
			border.GetComponent<ReincarnationBorder> ().OnPointerDown (Tap ());
			Assert.False (game.GetHeroDead ());
			Assert.Equal (0, hero.GetTransform ().position.y);
			Assert.Equal ("" + revive, Find<Text> ("ReincarnationTimes").text);
			Engine.Run (45);
		}
		// Each revive added one to every artefact and brought out one respawn platform.
		Assert.Equal ("2/2/2/2", Artefacts ());
		Assert.Equal (2, Find<RespawnPlatform> ("RespawnPlatform").poolObj.Count (p => p.activeSelf));
		Fall (hero);
		// With no revives left, the press shows the game-over panel instead.
		button.OnPointerDown (new PointerEventData ());
		Assert.True (game.gameOverPanel.activeSelf);
		Assert.False (border.enabled);
	}

	[Fact]
	public void EmeraldsBuyARevivePricedTwoMoreEachTime ()
	{
		PlayerPrefs.SetInt ("Emerald", 1);
		Start ();
		Fall (hero);
		RiseButton rise = Find<RiseButton> ("Rise");
		Assert.Equal ("1", rise.text.text);
		rise.OnClick ();
		Find<RiseBorder> ("RiseBorder").OnPointerDown (Tap ());
		Assert.False (game.GetHeroDead ());
		Assert.Equal ("0", game.emeraldsText.text);
		// The price goes from 1 to 3 after a revive, and the emerald count drops to 0.
		Assert.Equal ("3", rise.text.text);
		Assert.Equal ("3/3/3/3", Artefacts ());
		Assert.False (Find<Image> ("RiseBorder").enabled);
		rise.OnClick ();
		Assert.Equal ("Not Enough", AndroidPopUp.shown.title);
		AndroidPopUp.shown.Answer (AndroidDialogResult.NO);
		// NO closes the dialog and leaves the hero dead.
		Assert.Null (AndroidPopUp.shown);
		Fall (hero);
		rise.OnClick ();
		AndroidPopUp.shown.Answer (AndroidDialogResult.YES);
		// YES opens a second dialog, and the hero still stays dead.
		Assert.Equal ("Available soon", AndroidPopUp.shown.title);
		Assert.True (game.GetHeroDead ());
	}

	[Fact]
	public void TheRatePromptAsksOnceAtTheScoreAndSavesRatedOrDeclined ()
	{
		Start ();
		Find<RatePopUp> ("Rate").RateDialogPopUp ();
		// The score is still below requireToRate 100.
		Assert.Null (AndroidPopUp.shown);
		Touch ("Emerald");
		Find<RatePopUp> ("Rate").RateDialogPopUp ();
		AndroidPopUp.shown.Answer ("LATER");
		Find<RatePopUp> ("Rate").RateDialogPopUp ();
		// LATER saves nothing, but the prompt does not come again in the same load.
		Assert.Null (AndroidPopUp.shown);
		Assert.Equal (0, PlayerPrefs.GetInt ("RatePopUp"));
		for (int load = 0; load < 2; load++)
		{
			Start ();
			game.UpdateScore (100);
			Find<RatePopUp> ("Rate").RateDialogPopUp ();
			if (load == 0)
				AndroidPopUp.shown.Answer ("DECLINED");
		}
		Assert.Null (AndroidPopUp.shown);
		// DECLINED on the first later load saves 1, and the next load asks no more.
		Assert.Equal (1, PlayerPrefs.GetInt ("RatePopUp"));
	}

	[Fact]
	public void PropsSpawnFromTheWholePoolAtFullSpeed ()
	{
		Start (false, 3);
		SpawnSettings coins = SpawnController.instance.spawn[0];
		Assert.Equal (9, coins.pooler.Count);
		Assert.DoesNotContain (coins.pooler, p => p.activeSelf);
		game.SetPlayMod (1);
		Engine.Run (20);
		// Props past the first three in the pool come out, so the whole pool of 9 is in use.
		Assert.Contains (coins.pooler.Skip (3), p => p.activeSelf);
		Assert.All (coins.pooler.Where (p => p.activeSelf), p => Assert.Contains (p.transform.position.y, new[] { 0f, 2f }));
		// The emeralds spawn only for the Banker's outfit.
		Assert.DoesNotContain (SpawnController.instance.spawn[1].pooler, p => p.activeSelf);
	}

	[Fact]
	public void TheRemoverHidesWhatEntersIt ()
	{
		Start (false, 0.02f);
		Collider2D gold = Find<Collider2D> ("Gold");
		Find<Remover> ("Remover").gameObject.SendMessage ("OnTriggerEnter2D", gold);
		Assert.False (gold.gameObject.activeSelf);
	}

	[Fact]
	public void TheChosenSkillSlotShowsItsColourTheOthersWhite ()
	{
		Start (false, 0.02f);
		Skills[] slots = SkillManage.instance.Skills;
		// Slot 1 shows its colour from the start.
		Assert.Equal ((Color)slots[1].color, slots[1].OBJ.color);
		SkillManage.instance.ChangeSkill (2);
		Assert.Equal ((Color)slots[2].color, slots[2].OBJ.color);
		Assert.Equal (Color.white, slots[1].OBJ.color);
		Assert.Equal (Color.white, slots[0].OBJ.color);
	}

	[Fact]
	public void PauseResumeAndDeathBelowTheHeight ()
	{
		Play (0);
		AudioSource music = MusicManage.instance.audio;
		Start (false, 0.02f);
		Assert.False (game.GetGameStarted ());
		game.SetPlayMod (1);
		Assert.False (game.startPanel.activeSelf);
		game.SetPlayMod (0);
		Assert.True (game.GetGamePaused ());
		Assert.True (game.pausePanel.activeSelf);
		// Pausing lowers the music to 0.2, and resuming sets it to 0.6.
		Assert.Equal (0.2f, music.volume, 4);
		Engine.Run (1);
		Assert.Equal (0, body.velocity.x);
		game.SetPlayMod (1);
		Assert.False (game.pausePanel.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (0.6f, music.volume);
		hero.SetRigidbodyPosition (0, -9);
		Engine.Run (0.04f);
		// y -9 is still above deathHeight -10.
		Assert.False (game.GetHeroDead ());
		Fall (hero);
		Assert.True (game.GetHeroDead ());
		Assert.Equal (0, Time.timeScale);
		Assert.True (game.gameOverPanel.activeSelf);
		game.Rise ();
		Assert.False (game.gameOverPanel.activeSelf);
	}

	[Fact]
	public void SoundEffectsPlayARandomClipOfTheSetOrOneClip ()
	{
		Start (false, 0.02f);
		AudioSource sfx = Find<AudioSource> ("Audio");
		AudioClip[] set = { new AudioClip (), new AudioClip () };
		HashSet<AudioClip> played = new HashSet<AudioClip> ();
		for (int i = 0; i < 30; i++)
		{
			AudioController.instance.RandomSFX (set);
			played.Add (sfx.clip);
		}
		// Thirty draws from two clips miss one only with a chance of 2 * 0.5^30, about two in a
		// billion.
		Assert.Equal (2, played.Count);
		AudioController.instance.PlaySingle (set[0]);
		Assert.Same (set[0], sfx.clip);
		Assert.True (sfx.isPlaying);
	}
}
