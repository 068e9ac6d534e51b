// The start: it does the engine's part. It lays out the game's three levels in code, as their
// scenes would hold them (art and sound are blank placeholders), and plays one session through
// the scripts, pressing the buttons as a person would and printing what each step changed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Levels
{
	/// <summary>
	/// The position in this array is the level number. Main hands the array to Engine.levels and
	/// loads levels 0 and 2 by number, and LoadingLevel names 1, the menu, as the level that
	/// follows.
	/// </summary>
	public static readonly Action[] all = { LoadingLevel, MenuLevel, GameLevel };

	// Outfit i+1 brings skill i; the Banker's outfit sets the emerald spawn going.
	static readonly string[] outfits = { "Runner", "Pilot", "Banker", "Monk" };
	/// <summary>
	/// Prices line up with outfits by index: the Runner is free, the Pilot costs 100, the Banker
	/// 300 and the Monk 5000. With the 500 coins Main saves, the Monk is refused and the Banker is
	/// bought.
	/// </summary>
	static readonly int[] prices = { 0, 100, 300, 5000 };
	/// <summary>
	/// The same strings become each HUD button's skillData and each slot's name, and the tests
	/// store skill levels under them in PlayerPrefs, as Jetpack = 2.
	/// </summary>
	static readonly string[] skillKeys = { "Jetpack", "DoubleCoins", "Reincarnation" };
	/// <summary>
	/// Each name serves as both the object's name and its tag. The pickups lie along y 0 at x = 10
	/// + 3i, from dScore at 10 to dJump at 40.
	/// </summary>
	public static readonly string[] pickups = { "dScore", "Gold", "Silver", "Bronze", "Emerald", "artJPlatform", "artPlatform", "artBlink", "artRush", "robotFuel", "dJump" };

	#region Level 0: loading
	public static void LoadingLevel ()
	{
		Add<AudioSource> ("Music").gameObject.AddComponent<MusicManage> ();
		Add<BannerManage> ("Banner");
		Loading loading = Add<Loading> ("Timer");
		// The loader moves on to level 1. Its Loading part starts disabled, and Main runs 2.2 s,
		// past the timer's 2, before it reads Application.loadedLevel.
		loading.level = 1;
		loading.enabled = false;
		TimerLoading timer = loading.gameObject.AddComponent<TimerLoading> ();
		timer.time = 2;
		// The timer gets its own AudioSource on the same object, and Main checks that it is
		// playing once the 2 s have run.
		timer.source = loading.gameObject.AddComponent<AudioSource> ();
	}
	#endregion

	#region Level 1: menu
	public static void MenuLevel ()
	{
		Shop shop = Add<Shop> ("Shop");
		// Preview0 to Preview5 fill the six body slots in the same order as HeroPart0 to HeroPart5
		// in GameLevel, so sprite k of an outfit lands in the same slot in the shop and in the
		// game.
		Image[] parts = Many (6, i => Add<Image> ("Preview" + i));
		shop.lefthand = parts[0];
		shop.body = parts[1];
		shop.righthand = parts[2];
		shop.rightleg = parts[3];
		shop.leftleg = parts[4];
		shop.extra = parts[5];
		shop.Buy = new GameObject ("Buy");
		shop.Skin = new GameObject ("Skin");
		shop.Use = new GameObject ("Use");
		BuyWindow window = Add<BuyWindow> ("BuyWindow");
		window.Elements = Texts (2, "BuyWindowText");
		shop.buyWindow = window.gameObject;
		// The buy and error windows begin hidden. Main reads the error window's activeSelf after
		// trying to buy the Monk.
		shop.buyWindow.SetActive (false);
		shop.errorWindow = new GameObject ("ErrorWindow");
		shop.errorWindow.SetActive (false);
		shop.SectionName = Add<Text> ("SectionName");
		shop.NumberofPage = Add<Text> ("Page");
		shop.rectLeftSection = Objects (3, "LeftSection");
		shop.rectRightSection = Objects (3, "RightSection");
		// For outfit i the ownership key is Skin plus i, so the Skin0 that Main saves marks the
		// Runner as owned. Its sprites run from name0 to name5, and only the Monk has the extra
		// part. Every outfit but the Runner carries skill i - 1 as its bonus, with an achievement
		// named Wear plus the outfit.
		shop.skins = Many (outfits.Length, i => new Skin1 { name = outfits[i], date = "Skin" + i, price = prices[i], skinElements = Arts (6, outfits[i]), haveExtra = i == 3, Status = Add<Image> ("SkinStatus" + i), haveBonus = i > 0, bonus = i > 0 ? skillKeys[i - 1] : "", icon = Art (outfits[i] + "Bonus"), haveAchievement = i > 0, achievement = "Wear" + outfits[i] });
		shop.BonusIcon = Add<Image> ("BonusIcon");
		shop.pagesSkins = Objects (2, "SkinsPage");
		// Each skill has three levels costing 50 * (l + 1), that is 50, 100 and 150 coins, and
		// each level has six lines of text keyed by skill, level and line.
		shop.skills = Many (skillKeys.Length, i => new Skill1 { name = skillKeys[i], date = skillKeys[i], Status = Add<Image> ("SkillStatus" + i), lvlInf = Many (3, l => new lvl { Level = "Level " + l, price = 50 * (l + 1), skillDate = Many (6, k => skillKeys[i] + " level " + l + " line " + k) }) });
		shop.pagesSkills = Objects (1, "SkillsPage");
		// Each Donat1 pairs an amount with a price: 10 emeralds for 1, and 1000 coins for 2.
		shop.donat = new[] { new Donat1 { name = "Emeralds", icon = Art ("Emeralds"), amount = 10, price = 1 }, new Donat1 { name = "Coins", icon = Art ("Coins"), amount = 1000, price = 2 } };
		shop.pagesDonat = Objects (1, "DonatPage");
		shop.skillsInf = Texts (7, "SkillInfo");
		shop.Status = new[] { Art ("Worn"), Art ("Lock") };
		shop.skinsObj = Objects (2, "SkinInfo");
		shop.skinsObjText = Texts (2, "SkinInfoText");
		shop.skillsObj = Objects (1, "SkillBuy");
		shop.skillsObjText = Texts (1, "SkillPrice");
		shop.donatText = Texts (3, "DonatText");
		shop.iconDonat = Add<Image> ("DonatIcon");
		shop.coinsText = Add<Text> ("Coins");
		shop.emeraldsText = Add<Text> ("Emeralds");

		SettingButton settings = Add<RectTransform> ("Settings").gameObject.AddComponent<SettingButton> ();
		settings.toggle = Add<Toggle> ("SettingsToggle");
		// Main turns the toggle on, runs one second and prints the panel's anchored y, where the
		// move toward finish with smoothing 5 can be read.
		settings.smoothing = 5;
		settings.finish = new Vector3 (0, -300, 0);
		// Its change calls MusicManage.instance.SaveMute.
		Add<Toggle> ("MusicToggle");
	}
	#endregion

	#region Level 2: game
	public static void GameLevel ()
	{
		// First, as PlayerSet's Awake adds to it.
		SpawnController spawner = Add<SpawnController> ("Spawner");

		GameController game = Add<GameController> ("GameController");
		game.scoreText = Add<Text> ("Score");
		game.coinsText = Add<Text> ("CoinsText");
		game.emeraldsText = Add<Text> ("EmeraldsText");
		game.artefactsText = Texts (4, "Artefact");
		game.startPanel = new GameObject ("StartPanel");
		game.pausePanel = new GameObject ("PausePanel");
		game.pausePanel.SetActive (false);
		game.gameOverPanel = new GameObject ("GameOverPanel");
		game.gameOverPanel.SetActive (false);
		// The tests find the hero still alive at y -9 and dead at Fall's y -20.
		game.deathHeight = -10;
		Add<AudioSource> ("Audio").gameObject.AddComponent<AudioController> ();

		// The hero stands on the ground; the line to groundCheck reaches into it.
		GameObject hero = new GameObject ("Hero") { tag = "Player" };
		hero.AddComponent<Rigidbody2D> ();
		hero.AddComponent<Animator> ();
		hero.AddComponent<AudioSource> ();
		// groundCheck sits 0.6 under the hero. The ground's box, centred at y -1 with height 1,
		// spans -1.5 to -0.5, so from the hero's y 0 the segment reaches 0.1 into it, while from y
		// 3 it stops at 2.4 and finds nothing.
		Place (new GameObject ("groundCheck"), hero.transform, 0, -0.6f);
		PlayerManage player = hero.AddComponent<PlayerManage> ();
		// The body has mass 1 and a 0.02 s step, so a force F changes the velocity by F * 0.02 per
		// step. moveForce 50 adds 1 a step, which makes 5 after 0.1 s, capped at maxSpeed 10 on
		// the ground. jumpForce 700 gives 700 * 0.02 = 14 upward, the values the tests check.
		player.maxSpeed = 10;
		player.moveForce = 50;
		player.jumpForce = 700;
		player.soundsJump = Sounds ("Jump");
		player.soundsRush = Sounds ("Rush");
		player.pRush = Add<ParticleSystem> ("RushParticles");
		PlayerSet set = hero.AddComponent<PlayerSet> ();
		SpriteRenderer[] parts = Many (6, i => Add<SpriteRenderer> ("HeroPart" + i));
		set.lefthand = parts[0];
		set.body = parts[1];
		set.righthand = parts[2];
		set.rightleg = parts[3];
		set.leftleg = parts[4];
		set.extra = parts[5];
		// Skining mirrors the shop's outfits by index, so WearNumber picks the same outfit in
		// both. Each bonus is a child of the hero, placed inactive. Only for the Banker (i == 2)
		// does haveObject with objectNumber 1 point at spawn[1], the emeralds, whose initialize is
		// left false below.
		set.skins = Many (outfits.Length, i => new Skining { name = outfits[i], skinElements = Arts (6, outfits[i]), haveExtra = i == 3, haveBonus = i > 0, bonus = Place (new GameObject (outfits[i] + "Bonus"), hero.transform, 0, 0, false), haveObject = i == 2, objectNumber = 1 });
		PickUp pickUp = hero.AddComponent<PickUp> ();
		pickUp.soundsCoins = Sounds ("Coin");
		pickUp.soundsArtefacts = Sounds ("Artefact");
		pickUp.soundsBonuses = Sounds ("Bonus");

		// The ground check's line and the respawn platform share this Ground layer. The
		// 1000000-wide box keeps the ground under the hero however far the session runs at up to
		// 10 units a second.
		GameObject ground = new GameObject ("Ground") { layer = LayerMask.NameToLayer ("Ground") };
		ground.transform.position = new Vector3 (0, -1, 0);
		ground.AddComponent<BoxCollider2D> ().size = new Vector2 (1000000, 1);
		// Each pickup rests at y 0 with a 1 by 1 box. Main and the tests touch them by sending
		// OnTriggerEnter2D with the collider, not by moving the hero into them.
		for (int i = 0; i < pickups.Length; i++)
			Place (new GameObject (pickups[i]) { tag = pickups[i] }, null, 10 + 3 * i, 0).AddComponent<BoxCollider2D> ();

		// The spawn points and the Remover move with the camera.
		Camera cam = Add<Camera> ("Camera");
		cam.gameObject.tag = "MainCamera";
		// The z of -10 keeps the camera in front of the scene. A test finds it following the hero
		// on x only, with y staying 0.
		cam.transform.position = new Vector3 (0, 0, -10);
		cam.gameObject.AddComponent<MoveCam> ().hero = hero.transform;
		// As children of the camera, the points ride 15 ahead of it at heights 0 and 2, and the
		// Remover rides 15 behind. Spawned props therefore appear at y 0 or 2, as a test checks.
		Transform[] points = Many (2, i => Place (new GameObject ("SpawnPoint" + i), cam.transform, 15, 2 * i).transform);
		Place (new GameObject ("Remover"), cam.transform, -15, 0).AddComponent<Remover> ();

		spawner.playerBody = hero.rigidbody2D;
		// Coins draw Gold, Silver and Bronze into a pool of 9 and come every 0.5 to 1 s once the
		// run starts. Emeralds keep a pool of 2 and come every 2 to 3 s, but their initialize
		// stays false unless the Banker's outfit turns it on.
		spawner.spawn = new[] {
			new SpawnSettings { name = "Coins", props = new[] { Prop ("Gold"), Prop ("Silver"), Prop ("Bronze") }, maxPropsOnPooler = 9, pointsForSpawn = points, spawnMin = 0.5f, spawnMax = 1, initialize = true },
			new SpawnSettings { name = "Emeralds", props = new[] { Prop ("Emerald") }, maxPropsOnPooler = 2, pointsForSpawn = points, spawnMin = 2, spawnMax = 3 } };

		RespawnPlatform respawn = Add<RespawnPlatform> ("RespawnPlatform");
		// Prop ("Untagged") makes a plain pooled platform with Unity's default tag. On the
		// ground's layer, Linecast with that layer in its mask finds it as it finds the ground.
		respawn.platform = Prop ("Untagged");
		respawn.platform.layer = ground.layer;
		respawn.scaleList = 3;

		JetPackButton jet = Add<Image> ("JetPack").gameObject.AddComponent<JetPackButton> ();
		jet.gameObject.AddComponent<AudioSource> ();
		jet.sprites = Arts (2, "JetPack");
		jet.unavaible = Add<Image> ("JetPackUnavailable");
		// Fuel starts at 50, and the tests see the robotFuel pickup raise it to 60. A held
		// jetpack's vertical speed ends at maxJetSpeed 5, although jetForce 3000 alone would add
		// 60 a step.
		jet.fuel = 50;
		jet.jetForce = 3000;
		jet.maxJetSpeed = 5;
		jet.skillData = skillKeys[0];
		jet.Text = Add<Text> ("Fuel");
		jet.particles = Add<ParticleSystem> ("JetParticles");
		pickUp.jetPackButton = jet;

		DCoinsButton coins = Add<Image> ("DoubleCoins").gameObject.AddComponent<DCoinsButton> ();
		coins.doubleCoinsBar = new GameObject ("DoubleCoinsBar").transform;
		coins.sprites = Arts (2, "DoubleCoins");
		coins.timesInf = Add<Text> ("DoubleCoinsTime");
		coins.skillData = skillKeys[1];

		// The reincarnation button cools down on the HUD while the hero runs.
		ReincarnationButton reincarnation = Add<Image> ("Reincarnation").gameObject.AddComponent<ReincarnationButton> ();
		reincarnation.reincarnationBar = new GameObject ("ReincarnationBar").transform;
		reincarnation.sprites = Arts (2, "Reincarnation");
		reincarnation.timesInf = Add<Text> ("ReincarnationTimes");
		reincarnation.goOnText = Add<Text> ("GoOn");
		reincarnation.skillData = skillKeys[2];
		ReincarnationBorder reincarnationBorder = Add<Image> ("ReincarnationBorder").gameObject.AddComponent<ReincarnationBorder> ();
		// The border uses the Image on its own object and starts disabled. The revive finishes
		// with OnPointerDown on the border, after the button has been pressed.
		reincarnation.reincarnationBorder = reincarnationBorder.GetComponent<Image> ();
		reincarnation.reincarnationBorder.enabled = false;
		reincarnationBorder.respP = respawn;
		reincarnationBorder.riseButton = reincarnation;
		reincarnationBorder.soundReincarnation = Sounds ("Reincarnation")[0];
		reincarnationBorder.p = Add<ParticleSystem> ("ReincarnationParticles");

		// Place leaves Rise active in itself, but as a child of the hidden game-over panel it is
		// inactive in the hierarchy until that panel shows.
		RiseButton rise = Place (new GameObject ("Rise"), game.gameOverPanel.transform, 0, 0).AddComponent<RiseButton> ();
		// The first revive costs 1 emerald, and the tests see the price rise to 3 after one is
		// bought.
		rise.price = 1;
		rise.text = Add<Text> ("RisePrice");
		RiseBorder riseBorder = Add<Image> ("RiseBorder").gameObject.AddComponent<RiseBorder> ();
		rise.riseBorder = riseBorder.GetComponent<Image> ();
		rise.riseBorder.enabled = false;
		riseBorder.respP = respawn;
		riseBorder.riseButton = rise;
		riseBorder.riseSound = Sounds ("Rise")[0];
		riseBorder.riseEffect = Add<ParticleSystem> ("RiseParticles");
		// The saveData string is the same Emerald key that the tests seed in PlayerPrefs.
		riseBorder.saveData = "Emerald";

		// Slot i gets the colour (255, 80i, 0), so the colours run red, orange and (255, 160, 0).
		// The last one's green is 160 / 255, about 0.63, which Main prints after choosing slot 2.
		Add<SkillManage> ("SkillSlots").Skills = Many (3, i => new Skills { name = skillKeys[i], OBJ = Add<Image> ("Slot" + i), color = new Color32 (255, (byte)(80 * i), 0, 255) });

		RatePopUp rate = Add<RatePopUp> ("Rate");
		rate.rateText = "Enjoying the run? Rate it!";
		rate.rateUrl = "market://details";
		// A test finds no prompt right after the start and one after an emerald is touched, since
		// 100 is the score the prompt waits for.
		rate.requireToRate = 100;

		ResolutionScript fit = Add<ResolutionScript> ("Background");
		fit.isScaled = true;
		// With ScaleX 2 on a 1920 by 1080 screen, the test expects an x scale of 2 * 16 / 9, about
		// 3.56.
		fit.ScaleX = 2;
		fit.ScaleY = 1;
		ParticleSystem dust = Add<ParticleSystem> ("Dust");
		// The added Renderer is where the test reads the Front sorting layer back.
		dust.gameObject.AddComponent<Renderer> ();
		dust.gameObject.AddComponent<ParticlesSortingLayer> ().sortingLayerName = "Front";
	}
	#endregion

	#region Layout helpers
	public static T Find<T> (string name) where T : Component
	{
		// Looks up by object name, then takes the T component there. The names come from the
		// helpers below, such as Artefact0 or SkinStatus2.
		return GameObject.Find (name).GetComponent<T> ();
	}

	static T Add<T> (string name) where T : Component, new ()
	{
		// Every call makes a new root object, so a name used twice gives two objects.
		return new GameObject (name).AddComponent<T> ();
	}

	static GameObject Place (GameObject o, Transform parent, float x, float y, bool active = true)
	{
		// The parent is set before localPosition, so x and y are relative to it. With no parent
		// they are the world position.
		if (parent != null)
			o.transform.SetParent (parent);
		o.transform.localPosition = new Vector3 (x, y, 0);
		// Passing false leaves the object inactive, as the outfit bonuses are.
		o.SetActive (active);
		return o;
	}

	// A pooled prop, inactive as a prefab is, with a part of its own.
	static GameObject Prop (string tag)
	{
		GameObject prop = new GameObject (tag) { tag = tag };
		prop.AddComponent<BoxCollider2D> ();
		new GameObject ("Shine").transform.SetParent (prop.transform);
		prop.SetActive (false);
		return prop;
	}

	static T[] Many<T> (int count, Func<int, T> make)
	{
		// Indices run from 0 to count - 1 in order, so Many (3, f) is { f (0), f (1), f (2) }, and
		// a count of 0 gives an empty array.
		return Enumerable.Range (0, count).Select (make).ToArray ();
	}

	static GameObject[] Objects (int count, string name) { return Many (count, i => new GameObject (name + i)); }
	static Text[] Texts (int count, string name) { return Many (count, i => Add<Text> (name + i)); }
	static Sprite Art (string name) { return new Sprite { name = name }; }
	static Sprite[] Arts (int count, string name) { return Many (count, i => Art (name + i)); }
	/// <summary>
	/// Every sound set has exactly two clips, name0 and name1. Main takes [0] of a set where one
	/// clip is needed.
	/// </summary>
	static AudioClip[] Sounds (string name) { return Many (2, i => new AudioClip { name = name + i }); }
	#endregion

	#region The session
	public static void Main ()
	{
		// Engine gets the layouts before any level is loaded by number.
		Engine.levels = all;
		// A saved game from earlier runs: 500 coins, and the first outfit owned.
		PlayerPrefs.SetInt ("TotalCoins", 500);
		PlayerPrefs.SetInt ("Skin0", 1);

		Application.LoadLevel (0);
		// 0.04 s is two 0.02 s frames, enough for the new level's objects to start.
		Engine.Run (0.04f);
		TimerLoading timer = Find<TimerLoading> ("Timer");
		Say ("Loading", "Google Play connected " + SA_Singleton<GooglePlayConnection>.instance.connected + ", banner LevelStart loaded, shown " + AdService.banners["LevelStart"]);
		Engine.Run (2.2f);
		Say ("After 2 s", "sound played " + timer.source.isPlaying + ", level " + Application.loadedLevel + ", music kept, volume " + MusicManage.instance.audio.volume);

		Shop shop = Shop.instance;
		Say ("Shop", shop.SectionName.text + ", page " + shop.NumberofPage.text + ", coins " + shop.coinsText.text + ", worn " + shop.skins[0].name);
		// There are two skin pages, so the second ChangePage (1) leaves the shop on the last one.
		shop.ChangePage (1);
		shop.ChangePage (1);
		Say ("Next page twice", "page " + shop.NumberofPage.text + " (the last)");
		// The Monk's 5000 is above the 500 saved coins, so the error window opens. CancelBuy
		// closes it again.
		shop.SetSkin (3);
		shop.BuyCheck ();
		Say ("Buy " + outfits[3] + " for " + prices[3], "error window " + shop.errorWindow.activeSelf);
		shop.CancelBuy (shop.errorWindow);
		shop.ChangePage (-1);
		// Back on the first page, the Banker at 300 coins is affordable. A frame runs so the buy
		// window fills its texts before Main reads them.
		shop.SetSkin (2);
		shop.BuyCheck ();
		Engine.Run (0.02f);
		BuyWindow window = Find<BuyWindow> ("BuyWindow");
		Say ("Buy " + outfits[2], "buy window: " + window.Elements[1].text + " for " + window.Elements[0].text);
		shop.BuyStuff ();
		Say ("Yes", "coins " + shop.coinsText.text + ", achievement " + SA_Singleton<GooglePlayManager>.instance.achievements.Last () + ", Use shown " + shop.Use.activeSelf);
		shop.WearSkin ();
		Say ("Use", "WearNumber " + PlayerPrefs.GetInt ("WearNumber"));
		shop.SetSection (1);
		Say ("Skills", shop.skillsInf[0].text + ": " + shop.skillsInf[1].text + ", price " + shop.skillsObjText[0].text);
		shop.BuyCheck ();
		shop.BuyStuff ();
		Say ("Upgrade", shop.skillsInf[1].text + ", coins " + shop.coinsText.text);
		shop.SetSkill (0);
		Say ("Skill " + skillKeys[0], "Skin shown " + shop.Skin.activeSelf + ", Buy shown " + shop.Buy.activeSelf);
		shop.WatchSkin ();
		Say ("Skin", shop.SectionName.text + ", " + shop.skins[shop.SetNumber].name + " for " + shop.skinsObjText[0].text);
		shop.SetSection (2);
		shop.BuyCheck ();
		Say ("Donat", shop.donatText[0].text + " " + shop.donatText[1].text + " for " + shop.donatText[2].text + ": " + AndroidPopUp.shown.title);
		Toggle settingsToggle = Find<Toggle> ("SettingsToggle");
		settingsToggle.isOn = true;
		Engine.Run (1);
		Say ("Settings", "panel at y " + Find<RectTransform> ("Settings").anchoredPosition.y.ToString ("0"));
		// Setting isOn raises no change event here, so the SaveMute call the music toggle would
		// make is made by hand.
		Find<Toggle> ("MusicToggle").isOn = true;
		MusicManage.instance.SaveMute (true);
		Say ("Music off", "muted " + MusicManage.instance.audio.mute);

		// The music object from level 0 is still read here, with its volume, once the game has
		// loaded.
		Application.LoadLevel (2);
		Engine.Run (0.04f);
		GameController game = GameController.instance;
		PlayerManage hero = PlayerManage.instance;
		Rigidbody2D body = hero.GetBody ();
		Say ("Game", "hero wears " + Find<SpriteRenderer> ("HeroPart1").sprite.name + ", bonus shown " + (GameObject.Find ("BankerBonus") != null) + ", music volume " + MusicManage.instance.audio.volume);
		// SetPlayMod (1) is the start button. Until it is pressed, the hero stands still.
		game.SetPlayMod (1);
		Engine.Run (1);
		Say ("Start", "speed " + body.velocity.x + ", grounded " + hero.grounded + ", camera x " + Camera.main.transform.position.x.ToString ("0.#"));
		Engine.Run (3);
		Say ("Full speed", "props out: " + string.Join (", ", SpawnController.instance.spawn.SelectMany (s => s.pooler).Where (p => p.activeSelf).Select (p => p.tag)));
		// The second Jump, 0.1 s later in the air, is refused until a dJump is picked up.
		game.Jump ();
		Engine.Run (0.1f);
		game.Jump ();
		Say ("Jump, jump", "height " + hero.GetTransform ().position.y.ToString ("0.#") + ", second jump refused " + !hero.doubleJump);
		// Land puts the hero back at y 0 with no vertical speed, since the body has no gravity to
		// bring it down.
		Land (hero);
		// Every pickup is touched once, in array order, by sending the trigger message with its
		// collider.
		foreach (string tag in pickups)
			hero.gameObject.SendMessage ("OnTriggerEnter2D", Find<Collider2D> (tag));
		Engine.Run (0.02f);
		Say ("Pickups", "score " + game.scoreText.text + ", coins " + game.coinsText.text + ", emeralds " + game.emeraldsText.text + ", artefacts " + Artefacts () + ", fuel " + Find<Text> ("Fuel").text);
		game.Jump ();
		Engine.Run (0.1f);
		game.Jump ();
		Say ("Double jump", "second jump taken " + hero.doubleJump);
		Land (hero);
		JetPackButton jet = Find<JetPackButton> ("JetPack");
		jet.OnPointerDown (new PointerEventData ());
		Engine.Run (0.2f);
		jet.OnPointerUp (new PointerEventData ());
		Say ("Jetpack held", "fuel " + jet.fuel.ToString ("0.#") + ", rising at " + body.velocity.y);
		Land (hero);
		// The double-coins button is refused during its cooldown, which a test sees end within 20
		// s of the start. The session therefore runs 25 s before pressing it.
		Engine.Run (25);
		DCoinsButton coins = Find<DCoinsButton> ("DoubleCoins");
		coins.OnPointerDown (new PointerEventData ());
		// The first active pooled coin goes straight to the trigger, and TotalCoins before and
		// after give its worth under the multiplier.
		GameObject coin = SpawnController.instance.spawn[0].pooler.First (p => p.activeSelf);
		int before = PlayerPrefs.GetInt ("TotalCoins");
		hero.gameObject.SendMessage ("OnTriggerEnter2D", coin.GetComponent<Collider2D> ());
		Say ("Double coins", "x" + game.GetMultiplyCoins () + ", " + coin.tag + " gave " + (PlayerPrefs.GetInt ("TotalCoins") - before) + ", picked one hidden " + !coin.activeSelf);
		hero.Rush ();
		float rushed = body.velocity.x;
		Engine.Run (0.02f);
		// The fourth artefact text, Artefact3, is the dash count that Rush spends.
		Say ("Rush", "speed " + rushed + ", cut back to " + body.velocity.x + " on the ground, dashes " + Artefacts ().Split ('/')[3]);
		SkillManage.instance.ChangeSkill (2);
		Say ("Skill slot 2", "colour green " + SkillManage.instance.Skills[2].OBJ.color.g.ToString ("0.##") + ", slot 1 white " + (SkillManage.instance.Skills[1].OBJ.color.Equals (Color.white)));
		GameObject passed = SpawnController.instance.spawn[0].pooler.First (p => p.activeSelf);
		// The Remover gets an active coin the same way, by message.
		Find<Remover> ("Remover").gameObject.SendMessage ("OnTriggerEnter2D", passed.GetComponent<Collider2D> ());
		Say ("Remover", passed.tag + " hidden " + !passed.activeSelf);
		game.SetPlayMod (0);
		Say ("Pause", "time scale " + Time.timeScale + ", music volume " + MusicManage.instance.audio.volume.ToString ("0.##"));
		game.SetPlayMod (1);
		Say ("Resume", "time scale " + Time.timeScale + ", music volume " + MusicManage.instance.audio.volume);
		// 45 s is the wait the tests also give before a reincarnation is ready.
		Engine.Run (45);
		Fall (hero);
		Say ("Fall", "dead " + game.GetHeroDead () + ", game over shown " + game.gameOverPanel.activeSelf + ", " + Find<Text> ("GoOn").text);
		Find<ReincarnationButton> ("Reincarnation").OnPointerDown (new PointerEventData ());
		// Tap is the screen centre, which the camera maps to its own x at height 0.
		Find<ReincarnationBorder> ("ReincarnationBorder").OnPointerDown (Tap ());
		Engine.Run (0.5f);
		Say ("Reincarnation", "alive " + !game.GetHeroDead () + ", revives left " + Find<Text> ("ReincarnationTimes").text + ", platforms " + Find<RespawnPlatform> ("RespawnPlatform").poolObj.Count (p => p.activeSelf) + ", artefacts " + Artefacts ());
		Fall (hero);
		RiseButton rise = Find<RiseButton> ("Rise");
		rise.OnClick ();
		Find<RiseBorder> ("RiseBorder").OnPointerDown (Tap ());
		Engine.Run (0.5f);
		// After one paid revive, the price goes from 1 to 3.
		Say ("Rise for emeralds", "alive " + !game.GetHeroDead () + ", emeralds " + game.emeraldsText.text + ", next price " + rise.price + ", artefacts " + Artefacts ());
		Fall (hero);
		rise.OnClick ();
		// With no emeralds left, the second rise opens a dialog instead of reviving.
		Say ("Rise again", "dialog: " + AndroidPopUp.shown.title + ", " + AndroidPopUp.shown.message);
		AndroidPopUp.shown.Answer (AndroidDialogResult.YES);
		Say ("Yes", AndroidPopUp.shown.title);
		Find<RatePopUp> ("Rate").RateDialogPopUp ();
		Say ("Rate prompt at score " + game.GetScore (), AndroidPopUp.shown.message);
		AndroidPopUp.shown.Answer ("RATED");
		Say ("Rated", "saved " + PlayerPrefs.GetInt ("RatePopUp"));
	}

	static void Say (string step, string result)
	{
		Console.WriteLine (step + ": " + result);
	}

	public static string Artefacts ()
	{
		// Joins Artefact0 to Artefact3 with '/', as in 1/1/1/1.
		return string.Join ("/", Many (4, i => Find<Text> ("Artefact" + i).text));
	}

	// Without gravity in the stand-in, the start sets the hero back on the ground.
	public static void Land (PlayerManage hero)
	{
		// Keeps x and the horizontal speed, zeroes the height and the vertical speed, then runs
		// two frames so the ground check sees the ground again.
		hero.SetRigidbodyPosition (hero.GetTransform ().position.x, 0);
		hero.SetBodyVelocity (hero.GetBody ().velocity.x, 0);
		Engine.Run (0.04f);
	}

	public static void Fall (PlayerManage hero)
	{
		// -20 is below deathHeight -10, and the two frames let the game notice.
		hero.SetRigidbodyPosition (hero.GetTransform ().position.x, -20);
		Engine.Run (0.04f);
	}

	// The centre of the screen: ground height, where the camera looks.
	public static PointerEventData Tap ()
	{
		// The halves are integer halves, 960 and 540 on the 1920 by 1080 screen.
		return new PointerEventData { position = new Vector2 (Screen.width / 2, Screen.height / 2) };
	}
	#endregion
}
