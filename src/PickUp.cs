using UnityEngine;

public class PickUp : MonoBehaviour 
{
	public JetPackButton jetPackButton;
	public AudioClip[] soundsCoins;
	public AudioClip[] soundsArtefacts;
	public AudioClip[] soundsBonuses;

	
	/// <summary>
	/// Every tag is checked separately; a collider carries one tag, so at most one reward runs.
	/// </summary>
	private void OnTriggerEnter2D (Collider2D other) 
	{
		// GOLD (PLUS SCORE)
		if(other.tag == "Gold")
			Coins(50, 100);

		// SILVER (PLUS SCORE)
		if(other.tag == "Silver") 
			Coins (10, 50);
		
		// BRONZE (PLUS SCORE)
		if(other.tag == "Bronze") 
			Coins (2, 5);

		// 1 ARTEFACT (PLUS JET PACK)
		if(other.tag == "artJPlatform") 
			Artefact(1, 0, 0, 0);	
		
		// 1 ARTEFACT (PLUS PLATFORM)
		if(other.tag == "artPlatform") 
			Artefact(0, 1, 0, 0);	
	
		// 1 ARTEFACT (PLUS BLINK)
		if(other.tag == "artBlink") 
			Artefact(0, 0, 1, 0);	
	
		// 1 ARTEFACT (PLUS RUSH)
		if(other.tag == "artRush") 
			Artefact(0, 0, 0, 1);

		// 1 Emerald (PLUS EMERALDS)
		if(other.tag == "Emerald") 
			Emerald(200, 1);

		// 1 DOUBLE SCORE (MULTIPLY SCORE 10 SEC)
		if(other.tag == "dScore") 
		{
			GameController.instance.SetMultiplyScore(2, 10f);
			AudioController.instance.RandomSFX(soundsBonuses);
		}
	
		// 1 DOUBLE JUMP (ENABLE DOUBLE JUMP)
		if(other.tag == "dJump") 
		{
			GameController.instance.SetDoubleJump(true, 1f);
			AudioController.instance.RandomSFX(soundsBonuses);
		}	
		
		// 1 ROBOT FUEL (ADD THE FUEL)
		if(other.tag == "robotFuel") 
		{
			jetPackButton.IncreaseFuel(10f);
			AudioController.instance.RandomSFX(soundsArtefacts);
		}

		// Untagged and Player colliders stay active; any other tag is hidden on contact, even one
		// with no reward branch above.
		if(other.tag == "Untagged" || other.tag == "Player")
			return;
		
		other.gameObject.SetActive(false);
	}	
	
	// ONE FUNCTION FOR ALL COINS
	private void Coins(int score, int increaseMoney)
	{
		GameController.instance.UpdateScore(score);
		// Only the coin amount is multiplied, e.g. gold with a multiplier of 2 adds 200 coins,
		// while the score stays 50.
		GameController.instance.IncreaseCoins(increaseMoney*GameController.instance.GetMultiplyCoins());
		AudioController.instance.RandomSFX(soundsCoins);
	}

	// ONE FUNCTION FOR ALL EMERALDS
	private void Emerald(int score, int increaseEmerald)
	{
		GameController.instance.UpdateScore(score);
		GameController.instance.IncreaseEmeralds(increaseEmerald);
		AudioController.instance.RandomSFX(soundsBonuses);
	}

	// ONE FUNCTION FOR ALL ARTEFACTS
	private void Artefact(int setJumper, int setPlatform, int setTeleport, int setDash)
	{
		// Each pickup passes 1 in exactly one slot: jumper, platform, teleport, dash.
		GameController.instance.ArtefactManager(setJumper, setPlatform, setTeleport, setDash);
		AudioController.instance.RandomSFX(soundsArtefacts);		
	}
}
