using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
	public static GameController instance;

	// HUD
	public Text scoreText;
	public Text coinsText;
	public Text emeraldsText;
	// 0.Jumper 1.Platform 2.Teleport 3.Dash
	public Text[] artefactsText;

	public GameObject startPanel;
	public GameObject pausePanel;
	public GameObject gameOverPanel;

	// The hero dies when it falls below this height.
	public float deathHeight;

	private int score;
	private int multiplyScore = 1;
	private float multiplyScoreEnd;
	private int multiplyCoins = 1;
	private int[] artefacts = new int[4];

	private bool doubleJump;
	private float doubleJumpEnd;

	private bool gameStarted;
	private bool gamePaused;
	private bool heroDead;

	#region Awake
	private void Awake ()
	{
		instance = this;
	}
	#endregion

	private void Start ()
	{
		UpdateResources ();
	}

	#region Update
	private void Update ()
	{
		if (!heroDead && PlayerManage.instance.GetTransform ().position.y < deathHeight)
		{
			heroDead = true;
			Time.timeScale = 0;
			gameOverPanel.SetActive (true);
		}
	}
	#endregion

	#region Score
	public void UpdateScore (int value)
	{
		// The multiplier holds only until its time is over.
		if (Time.time < multiplyScoreEnd)
			value *= multiplyScore;
		score += value;
		scoreText.text = string.Empty + score;
	}

	public int GetScore ()
	{
		return score;
	}

	public void SetMultiplyScore (int value, float time)
	{
		multiplyScore = value;
		multiplyScoreEnd = Time.time + time;
	}
	#endregion

	#region Resources
	// Coins and emeralds are saved at once; Shop spends them.
	public void IncreaseCoins (int value)
	{
		PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") + value);
		UpdateResources ();
	}

	public void SetMultiplyCoins (int value)
	{
		multiplyCoins = value;
	}

	public int GetMultiplyCoins ()
	{
		return multiplyCoins;
	}

	public void IncreaseEmeralds (int value)
	{
		PlayerPrefs.SetInt ("Emerald", PlayerPrefs.GetInt ("Emerald") + value);
		UpdateResources ();
	}

	public void UpdateResources ()
	{
		coinsText.text = string.Empty + PlayerPrefs.GetInt ("TotalCoins");
		emeraldsText.text = string.Empty + PlayerPrefs.GetInt ("Emerald");
	}

	// A negative amount spends.
	public void ArtefactManager (int jumper, int platform, int teleport, int dash)
	{
		int[] amounts = { jumper, platform, teleport, dash };
		for (int i = 0; i < artefacts.Length; i++)
		{
			artefacts[i] += amounts[i];
			artefactsText[i].text = string.Empty + artefacts[i];
		}
	}
	#endregion

	#region Jump
	// The jump button: in the air only once, and only while the double jump is in force.
	public void Jump ()
	{
		if (PlayerManage.instance.grounded || doubleJump && Time.time < doubleJumpEnd && !PlayerManage.instance.doubleJump)
			PlayerManage.instance.Jump ();
	}

	public void SetDoubleJump (bool value, float time)
	{
		doubleJump = value;
		doubleJumpEnd = Time.time + time;
	}
	#endregion

	#region PlayMod
	public bool GetGameStarted ()
	{
		return gameStarted;
	}

	public bool GetGamePaused ()
	{
		return gamePaused;
	}

	public bool GetHeroDead ()
	{
		return heroDead;
	}

	// 1 plays, 0 pauses; the start and resume buttons and the revive borders call it.
	public void SetPlayMod (int mod)
	{
		if (mod == 1)
		{
			gameStarted = true;
			gamePaused = false;
			heroDead = false;
			startPanel.SetActive (false);
			pausePanel.SetActive (false);
			gameOverPanel.SetActive (false);
			Time.timeScale = 1;
		}
		if (mod == 0)
		{
			gamePaused = true;
			pausePanel.SetActive (true);
			Time.timeScale = 0;
		}
		// The music lives in the loading level; a level played on its own has none.
		if (MusicManage.instance != null)
			MusicManage.instance.SetVolumeMod (mod);
	}

	// Closes the game-over panel, so that the border just enabled takes the placement tap.
	public void Rise ()
	{
		gameOverPanel.SetActive (false);
	}
	#endregion
}
