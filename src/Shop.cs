/*
 * Runs the shop screen, which has three sections: 0 skins, 1 skills and 2 donations, each split
 * into pages of three items. Coins, emeralds and the worn skin come from PlayerPrefs. Each skin's
 * ownership and each skill's level are stored under that item's date string. SetSection is the
 * entry point and drives SetStatus, SetPage and the item display. Buying goes through BuyCheck,
 * then the confirmation window, then BuyStuff. BuyWindow reads SectionNumber and SetNumber to show
 * the selection. Skill i belongs to skin i + 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class Skin1
{
	public string name;
	public string date;	
	public int price;
	public Sprite[] skinElements;
	public bool haveExtra;
	/// <summary>
	/// 0 means not owned. It is loaded from PlayerPrefs only in SetStatus(0).
	/// </summary>
	public int bought;
	public Image Status;
	public bool haveBonus;
	public string bonus;
	public Sprite icon;
	public bool haveAchievement;
	public string achievement; 
}

[System.Serializable]
public class Skill1
{
	public string name;
	public string date;
	/// <summary>
	/// This is an index into lvlInf. It is loaded from PlayerPrefs in SetStatus(1), and the last
	/// index means the skill is maxed.
	/// </summary>
	public int skillLvl;
	public lvl[] lvlInf;
	public Image Status;
}

[System.Serializable]
public class lvl
{
	public string Level;
	/// <summary>
	/// SetSkill reads six entries, so each level needs at least six.
	/// </summary>
	public string[] skillDate;
	public int price;
}

[System.Serializable]
public class Donat1
{
	public string name;
	public Sprite icon;
	public int amount;
	public int price;
}

public class Shop : MonoBehaviour 
{
	public static Shop instance;

	// Player items	
	public Image lefthand;
	public Image body;
	public Image righthand;
	public Image rightleg;
	public Image leftleg;
	public Image extra;

	public GameObject Buy;
	public GameObject Skin;
	public GameObject Use;

	public GameObject buyWindow;
	public GameObject errorWindow;

	public Text SectionName;
	public Text NumberofPage;

	public int SectionNumber;
	public int WearNumber;
	public int PageNumber;
	/// <summary>
	/// This is the index of the item shown in the current section. It is a skin, skill or donation
	/// index depending on SectionNumber.
	/// </summary>
	public int SetNumber;

	public GameObject[] rectLeftSection;
	public GameObject[] rectRightSection;

	public Skin1[] skins;

	public Image BonusIcon;

	public GameObject[] pagesSkins;

	public Skill1[] skills;

	public GameObject[] pagesSkills;

	public Donat1[] donat;

	public GameObject[] pagesDonat;

	public Text[] skillsInf;

	public Sprite[] Status;

	public GameObject[] skinsObj;

	public Text[] skinsObjText;

	public GameObject[] skillsObj;

	public Text[] skillsObjText;

	public Text[] donatText;

	public Image iconDonat;

	public Text coinsText;

	public Text emeraldsText;

	/// <summary>
	/// These are cached copies of the saved totals. BuyStuff spends from the coin cache and writes
	/// the result back.
	/// </summary>
	private int coins;

	private int emeralds;

	#region Awake
	private void Awake()
	{
		UpdateWear ();
		coins = PlayerPrefs.GetInt("TotalCoins");
		emeralds = PlayerPrefs.GetInt("Emerald");
		// The instance is assigned in Awake, so BuyWindow can safely use it from its Update.
		instance = this;
	}
	#endregion
	#region Start
	private void Start()
	{
		SetSection(0);
		UpdateResourcesText();
	}
	#endregion
	
	#region Page
	// Set the Page
	private void SetPage(int pageID)
	{
		// Only in Skins
		if(SectionNumber == 0)
		{
			PageNumber = pageID;
			// The clamp keeps paging inside the section. For example, with 4 pages, 5 becomes 3
			// and -1 becomes 0.
			PageNumber = Mathf.Clamp (PageNumber, 0, pagesSkins.Length - 1);
			
			for(int i = 0; i < pagesSkins.Length; i++)
			{
				pagesSkins[i].SetActive (i == PageNumber);
			}
		}

		if(SectionNumber == 1)
		{
			PageNumber = pageID;
			PageNumber = Mathf.Clamp (PageNumber, 0, pagesSkills.Length - 1);
			
			for(int i = 0; i < pagesSkills.Length; i++)
			{
				pagesSkills[i].SetActive (i == PageNumber);
			}
		}

		if(SectionNumber == 2)
		{
			PageNumber = pageID;
			PageNumber = Mathf.Clamp (PageNumber, 0, pagesDonat.Length - 1);
			
			for(int i = 0; i < pagesDonat.Length; i++)
			{
				pagesDonat[i].SetActive (i == PageNumber);
			}
		}
		
		// Change the text of page
		UpdatePageText();
	}
	#endregion
	
	#region Status
	private void SetStatus(int statusID)
	{
		if(statusID == 0)
		{
			// Each skin gets a tick when worn and is hidden otherwise. The lock check runs last,
			// so an unowned skin always shows the lock.
			for(int i = 0; i < skins.Length; i++)
			{
				// Get data
				skins[i].bought = PlayerPrefs.GetInt(skins[i].date);

				// Set first thing there
				if(WearNumber == i)
				{
					skins[i].Status.color = Color.white;
					skins[i].Status.sprite = Status[0];
				}

				if(WearNumber != i)
				{
					skins[i].Status.color = Color.clear;
				}

				// Put the locker
				if(skins[i].bought == 0)
				{
					skins[i].Status.color = Color.white;
					skins[i].Status.sprite = Status[1];
				}
			}
		}

		if(statusID == 1)
		{
			for(int i = 0; i < skills.Length; i++)
			{
				// Skill i is tied to skin i + 1, so skin 0 has no skill.
				int skinNumber = i+1;

				// Get data
				skills[i].skillLvl = PlayerPrefs.GetInt(skills[i].date);
				
				// Set first thing there
				if(WearNumber == skinNumber)
				{
					skills[i].Status.color = Color.white;
					skills[i].Status.sprite = Status[0];
				}
				
				if(WearNumber != skinNumber)
				{
					skills[i].Status.color = Color.clear;
				}
				
				// Put the locker
				if(skins[skinNumber].bought == 0)
				{
					skills[i].Status.color = Color.white;
					skills[i].Status.sprite = Status[1];
				}
			}
		}
	}
	#endregion
	
	#region Section
	// Set the Section
	public void SetSection(int sectionID)
	{
		SectionNumber = sectionID;
		SetStatus(sectionID);

		// The loop bound is rectRightSection, so rectLeftSection needs at least as many entries.
		for (int i = 0; i < rectRightSection.Length; i++)
		{
			if (i != sectionID)
			{
				rectLeftSection [i].SetActive (false);
				rectRightSection [i].SetActive (false);
			}
			else
			{
				rectLeftSection [i].SetActive (true);
				rectRightSection [i].SetActive (true);
			}
		}

		UpdateWear ();

		if (sectionID == 0)
		{
			SectionName.text = "Skins";
			Skin.SetActive (false);

			// Pages hold three items. For example, WearNumber 7 opens page 2.
			SetPage (WearNumber / 3);
			SetSkin (WearNumber);
		}
		
		if (sectionID == 1)
		{
			SectionName.text = "Skills";
			Use.SetActive (false);

			// When skin 7 is worn, skill 6 on page 2 is shown. The default skin 0 has no skill, so
			// skill 0 on page 0 is shown.
			if (WearNumber != 0)
			{
				SetPage((WearNumber - 1) / 3);
				SetSkill (WearNumber - 1);
			}
			else
			{
				SetPage(0);
				SetSkill (0);
			}
		}
		
		if (sectionID == 2)
		{
			SectionName.text = "Donat";
			Buy.SetActive (true);
			Skin.SetActive (false);
			Use.SetActive (false);

			SetPage (0);
			SetDonat (0);
		}
	}
	#endregion

	#region Skin
	// Setting Information of Skin
	public void SetSkin(int skinID)
	{
		SetNumber = skinID;

		skinsObjText [0].text = string.Empty + skins[skinID].price;
		skinsObjText [1].text = string.Empty + skins[skinID].bonus;

		lefthand.sprite = skins[skinID].skinElements[0];
		body.sprite = skins[skinID].skinElements[1];
		righthand.sprite = skins[skinID].skinElements[2];
		rightleg.sprite = skins[skinID].skinElements[3];
		leftleg.sprite = skins[skinID].skinElements[4];

		if (skins [skinID].haveExtra)
		{
			extra.enabled = true;
			extra.sprite = skins[skinID].skinElements[5];
		}
		else
		{
			extra.enabled = false;
		}

		if (skins[skinID].haveBonus)
		{
			skinsObj [1].SetActive (true);
			BonusIcon.sprite = skins[skinID].icon;
		}
		else
		{
			skinsObj [1].SetActive (false);
		}

		// Ownership is read directly from PlayerPrefs, so the Use/Buy choice is correct even
		// before SetStatus has run.
		if (PlayerPrefs.GetInt (skins[SetNumber].date) == 0)
		{
			Use.SetActive (false);
			Buy.SetActive (true);
			skinsObj [0].SetActive (true);
		}
		else
		{
			Use.SetActive (true);
			Buy.SetActive (false);
			skinsObj [0].SetActive (false);
		}
	}
	#endregion

	#region Skill
	// Setting Information of Skill
	public void SetSkill(int skillID)
	{
		SetNumber = skillID;
		// This uses the level that SetStatus(1) loaded, so SetStatus must run before this call.
		int skillLvl = skills[skillID].skillLvl;	

		skillsInf [0].text = string.Empty + skills[skillID].name;
		skillsInf [1].text = string.Empty + skills[skillID].lvlInf[skillLvl].skillDate[0];
		skillsInf [2].text = string.Empty + skills[skillID].lvlInf[skillLvl].skillDate[1];
		skillsInf [3].text = string.Empty + skills[skillID].lvlInf[skillLvl].skillDate[2];
		skillsInf [4].text = string.Empty + skills[skillID].lvlInf[skillLvl].skillDate[3];
		skillsInf [5].text = string.Empty + skills[skillID].lvlInf[skillLvl].skillDate[4];
		skillsInf [6].text = string.Empty + skills[skillID].lvlInf[skillLvl].skillDate[5];
		skillsObjText [0].text = string.Empty + skills[skillID].lvlInf[skillLvl].price;

		// There are three states. If the linked skin is unowned, only the Skin button shows. If
		// the skill is at its last level, price and buttons hide. Otherwise, the next level can be
		// bought. For example, with 3 levels, levels 0 and 1 are buyable and level 2 is maxed.
		if (skins[skillID+1].bought == 0)
		{
			Skin.SetActive (true);
			Buy.SetActive (false);
		}
		else if (skillLvl == skills [skillID].lvlInf.Length - 1)
		{
			skillsObj[0].SetActive (false);
			Skin.SetActive (false);
			Buy.SetActive (false);
		}
		else
		{
			skillsObj[0].SetActive (true);
			Skin.SetActive (false);
			Buy.SetActive (true);
		}
	}
	#endregion
	#region Donat
	// Setting Information of Donat
	public void SetDonat(int donatID)
	{
		// Donations are display only. BuyCheck shows a notice for this section.
		SetNumber = donatID;
		donatText[0].text = string.Empty + donat[donatID].name;
		iconDonat.sprite = donat[donatID].icon;
		donatText[1].text = "x" + donat[donatID].amount;
		donatText[2].text = string.Empty + donat[donatID].price + "$";
	}
	#endregion

	#region Wear
	// On button USE you wear this suit
	public void WearSkin()
	{
		// This saves the shown skin as worn, then refreshes the status icons so the tick moves.
		SetWear(SetNumber);
		SetStatus(SectionNumber);
	}
	#endregion

	#region Buy and Cancel
	// Checking if it works
	public void BuyCheck()
	{
		// BuyCheck only opens the confirmation or error window. The actual purchase happens in
		// BuyStuff.
		if (SectionNumber == 0)
		{		
			int skinPrice = skins[SetNumber].price;
			
			if (coins >= skinPrice)
			{
				buyWindow.SetActive(true);
			}
			else
			{
				errorWindow.SetActive(true);
			}
		}

		if (SectionNumber == 1)
		{			
			// The level is taken straight from PlayerPrefs instead of the cached skillLvl.
			int skillPrice = skills[SetNumber].lvlInf[PlayerPrefs.GetInt(skills[SetNumber].date)].price;
			
			if (coins >= skillPrice)
			{
				buyWindow.SetActive(true);
			}
			else
			{
				errorWindow.SetActive(true);
			}
		}

		if (SectionNumber == 2)
		{		
			AndroidMessage.Create("Available soon", "Work in progress");
		}
	}

	// On BUY and CHANGE button
	public void BuyStuff()
	{	
		if (SectionNumber == 0)
		{		
			int skinPrice = skins[SetNumber].price;

			if (coins >= skinPrice)
			{
				PlayerPrefs.SetInt (skins [SetNumber].date, 1);
				// The compound assignment updates the cache and saves the new total together. For
				// example, 500 coins minus a price of 300 saves 200.
				PlayerPrefs.SetInt ("TotalCoins", coins -= skinPrice);

				if (skins [SetNumber].haveAchievement)
					SA_Singleton<GooglePlayManager>.instance.reportAchievement (skins[SetNumber].achievement);

				buyWindow.SetActive(false);
				
				// SetStatus reloads ownership before SetSkin redraws, so the lock icon disappears
				// right away.
				SetStatus(SectionNumber);
				SetSkin(SetNumber);
			}
		}

		if (SectionNumber == 1)
		{
			int skillLvl = skills[SetNumber].skillLvl;
			int skillPrice = skills[SetNumber].lvlInf[skillLvl].price;

			if (coins >= skillPrice)
			{
				// The next level is saved. SetStatus(1) then reloads skillLvl, so SetSkill shows
				// the new level's data.
				PlayerPrefs.SetInt (skills [SetNumber].date, skillLvl + 1);
				PlayerPrefs.SetInt ("TotalCoins", coins -= skillPrice);

				buyWindow.SetActive(false);
				
				SetStatus(SectionNumber);
				SetSkill(SetNumber);
			}
		}
		
		// This runs even when coins were short, which just redraws unchanged totals.
		UpdateResourcesText ();
	}

	// On CANCEL button
	public void CancelBuy(GameObject window)
	{
		window.SetActive(false);
	}
	#endregion

	#region Watch

	public void WatchSkin ()
	{
		// The linked skin is worked out first, because SetSection(0) resets SetNumber to the worn
		// skin. For example, skill 2 leads to skin 3 on page 1.
		int nextNumber = SetNumber + 1;

		SetSection(0);

		SetPage (nextNumber / 3);
		SetSkin (nextNumber);
	}
	#endregion
	#region BackgroundButtons
	public void ChangePage(int increasePage)
	{
		// The field is changed before SetPage clamps it. For example, pressing forward on the last
		// page stays on that page.
		SetPage(PageNumber += increasePage);
	}
	#endregion

	#region Helper
	// Set Number of Wear
	public void SetWear(int wearID)
	{
		WearNumber = wearID;
		PlayerPrefs.SetInt("WearNumber", wearID);
	}

	private void UpdateWear () 
    {
		WearNumber = PlayerPrefs.GetInt("WearNumber");
	}

	private void UpdateResourcesText ()
	{
		coinsText.text = string.Empty + coins;
		emeraldsText.text = string.Empty + emeralds;
	}
	
	private void UpdatePageText ()
	{
		// Pages are shown zero-based, so the first page reads 0.
		NumberofPage.text = string.Empty + PageNumber;
	}
	#endregion
}
