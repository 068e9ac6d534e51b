/*
 * Checks the shop on the menu level: switching sections and pages, showing outfits and skills,
 * buying with saved coins, wearing an outfit, and the donation panel. Every test starts from the
 * constructor's saved game, so coin sums begin at 500, and results are read back from PlayerPrefs
 * and the shop's UI fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Levels;

public class ShopTests : LevelTest
{
	Shop shop;

	// A saved game with 500 coins, and the first two outfits owned.
	public ShopTests ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 500);
		PlayerPrefs.SetInt ("Skin0", 1);
		PlayerPrefs.SetInt ("Skin1", 1);
		// The prefs are written before Play so they are already saved when the level loads.
		Play (1);
		shop = Shop.instance;
	}

	[Fact]
	public void SectionsShowTheirPanelsPagesClampAndStatusMarks ()
	{
		Assert.Equal ("Skins", shop.SectionName.text);
		// Status[0] marks the worn outfit (0 here), a clear colour marks an owned one and
		// Status[1] an unowned one, as WearSkin later shows by moving the mark.
		Assert.Equal (shop.Status[0], shop.skins[0].Status.sprite);
		Assert.Equal (Color.clear, shop.skins[1].Status.color);
		Assert.Equal (shop.Status[1], shop.skins[2].Status.sprite);
		// Paging clamps: +5 stops on page index 1, whose label reads 1, and -9 stops on page 0.
		shop.ChangePage (5);
		Assert.Equal ("1", shop.NumberofPage.text);
		Assert.True (shop.pagesSkins[1].activeSelf);
		Assert.False (shop.pagesSkins[0].activeSelf);
		shop.ChangePage (-9);
		Assert.Equal (0, shop.PageNumber);
		shop.SetSection (1);
		Assert.Equal ("Skills", shop.SectionName.text);
		Assert.True (shop.rectLeftSection[1].activeSelf);
		Assert.False (shop.rectRightSection[0].activeSelf);
		Assert.Equal (Color.clear, shop.skills[0].Status.color);
		Assert.Equal (shop.Status[1], shop.skills[1].Status.sprite);
		shop.SetSection (2);
		Assert.Equal ("Donat", shop.SectionName.text);
		Assert.True (shop.pagesDonat[0].activeSelf);
	}

	[Fact]
	public void AnOutfitShowsItsPartsPriceBonusAndBuyOrUse ()
	{
		shop.SetSkin (3);
		Assert.Equal (shop.skins[3].skinElements[1], shop.body.sprite);
		Assert.Equal (shop.skins[3].skinElements[5], shop.extra.sprite);
		// Outfit 3 costs 5000, more than the 500 saved coins.
		Assert.Equal ("5000", shop.skinsObjText[0].text);
		Assert.Equal ("Reincarnation", shop.skinsObjText[1].text);
		Assert.True (shop.skinsObj[1].activeSelf);
		Assert.True (shop.Buy.activeSelf);
		Assert.False (shop.Use.activeSelf);
		shop.SetSkin (0);
		Assert.False (shop.extra.enabled);
		Assert.False (shop.skinsObj[1].activeSelf);
		Assert.True (shop.Use.activeSelf);
		Assert.False (shop.Buy.activeSelf);
	}

	[Fact]
	public void BuyingAnOutfitSpendsTheCoinsOrShowsTheError ()
	{
		shop.SetSkin (3);
		// When the coins fall short, BuyCheck opens the error window and not the buy window.
		shop.BuyCheck ();
		Assert.True (shop.errorWindow.activeSelf);
		Assert.False (shop.buyWindow.activeSelf);
		shop.CancelBuy (shop.errorWindow);
		Assert.False (shop.errorWindow.activeSelf);
		// BuyStuff checks the coins again.
		shop.BuyStuff ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Skin3"));
		shop.SetSkin (2);
		shop.BuyCheck ();
		// One short step lets the buy window fill its texts before they are read.
		Engine.Run (0.02f);
		BuyWindow window = Find<BuyWindow> ("BuyWindow");
		Assert.Equal ("Banker", window.Elements[1].text);
		Assert.Equal ("300", window.Elements[0].text);
		shop.BuyStuff ();
		// 500 less 300 leaves 200, which is both saved and shown, and the outfit's achievement is
		// reported.
		Assert.Equal (200, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal ("200", shop.coinsText.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Skin2"));
		Assert.Equal ("WearBanker", SA_Singleton<GooglePlayManager>.instance.achievements.Last ());
		Assert.False (shop.buyWindow.activeSelf);
		Assert.True (shop.Use.activeSelf);
	}

	[Fact]
	public void TheWornOutfitIsSavedAndTheHeroWearsIt ()
	{
		shop.SetSkin (1);
		shop.WearSkin ();
		Assert.Equal (1, PlayerPrefs.GetInt ("WearNumber"));
		Assert.Equal (shop.Status[0], shop.skins[1].Status.sprite);
		Assert.Equal (Color.clear, shop.skins[0].Status.color);
		// Loading level 2 checks that the saved WearNumber reaches the hero's sprites.
		Play (2);
		Assert.Equal ("Pilot1", Find<SpriteRenderer> ("HeroPart1").sprite.name);
	}

	[Fact]
	public void SkillsUpgradeToTheLastLevelAndLeadToTheirOutfit ()
	{
		shop.SetSection (1);
		Assert.Equal ("Jetpack", shop.skillsInf[0].text);
		Assert.Equal ("Jetpack level 0 line 5", shop.skillsInf[6].text);
		Assert.Equal ("50", shop.skillsObjText[0].text);
		shop.BuyCheck ();
		Assert.True (shop.buyWindow.activeSelf);
		// The jetpack costs 50 for level 1 and 100 for level 2, so 500 − 50 − 100 = 350, and at
		// level 2 the Buy button and price row are gone.
		shop.BuyStuff ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Jetpack"));
		Assert.Equal ("Jetpack level 1 line 0", shop.skillsInf[1].text);
		Assert.Equal ("100", shop.skillsObjText[0].text);
		shop.BuyCheck ();
		shop.BuyStuff ();
		Assert.Equal (2, PlayerPrefs.GetInt ("Jetpack"));
		Assert.Equal (350, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.False (shop.Buy.activeSelf);
		Assert.False (shop.skillsObj[0].activeSelf);
		// The Banker's skill: its outfit isn't bought.
		shop.SetSkill (1);
		// Skill 1 shows a Skin button and hides Buy, and WatchSkin opens outfit 2 in the Skins
		// section.
		Assert.True (shop.Skin.activeSelf);
		Assert.False (shop.Buy.activeSelf);
		shop.WatchSkin ();
		Assert.Equal ("Skins", shop.SectionName.text);
		Assert.Equal (2, shop.SetNumber);
		Assert.True (shop.Buy.activeSelf);
	}

	[Fact]
	public void DonatShowsItsItemAndBuyIsNotYetAvailable ()
	{
		shop.SetSection (2);
		shop.SetDonat (1);
		Assert.Equal ("Coins", shop.donatText[0].text);
		Assert.Equal ("x1000", shop.donatText[1].text);
		Assert.Equal ("2$", shop.donatText[2].text);
		Assert.Equal ("Coins", shop.iconDonat.sprite.name);
		// The donation buy only shows a popup and leaves the 500 coins untouched.
		shop.BuyCheck ();
		Assert.Equal ("Available soon", AndroidPopUp.shown.title);
		Assert.Equal (500, PlayerPrefs.GetInt ("TotalCoins"));
	}
}
