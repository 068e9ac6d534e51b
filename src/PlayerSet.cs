/*
 * Applies the saved outfit to the in-game hero when the scene starts. It reads the worn index from
 * PlayerPrefs and sets five body-part sprites, plus an optional sixth. It can also switch on a
 * bonus object and register an object number with the spawner.
 */
using UnityEngine;

[System.Serializable]
public class Skining
{
	public string name;
	// 0.LeftHand 1.Body 2.RightHand 3.RightLeg 4.LeftLeg 5.Extra
	public Sprite[] skinElements;
	/// <summary>
	/// When true, skinElements must contain a sixth sprite at index 5.
	/// </summary>
	public bool haveExtra;
	public bool haveBonus;
	public GameObject bonus;
	public bool haveObject;
	public int objectNumber;
}

public class PlayerSet : MonoBehaviour 
{
	public SpriteRenderer lefthand;
	public SpriteRenderer body;
	public SpriteRenderer righthand;
	public SpriteRenderer rightleg;
	public SpriteRenderer leftleg;
	public SpriteRenderer extra;

	public int WearNumber;

	public Skining[] skins;


	private void Awake () 
	{
		// If nothing has been saved, the index is 0, so skins must contain at least one entry. Any
		// saved index must also be within the array, or the lookups below throw.
		WearNumber = PlayerPrefs.GetInt ("WearNumber");

		lefthand.sprite = skins[WearNumber].skinElements[0];
		body.sprite = skins[WearNumber].skinElements[1];
		righthand.sprite = skins[WearNumber].skinElements[2];
		
		rightleg.sprite = skins[WearNumber].skinElements[3];
		leftleg.sprite = skins[WearNumber].skinElements[4];

		if(skins[WearNumber].haveExtra)
		{
			extra.sprite = skins[WearNumber].skinElements[5];
		}

		if(skins[WearNumber].haveBonus)
		{
			skins[WearNumber].bonus.SetActive(true);
		}

		if(skins[WearNumber].haveObject)
		{
			// This adds to SpawnController's list during Awake, so SpawnController.instance must
			// already be set by then.
			SpawnController.instance.initializeNumbers.Add(skins[WearNumber].objectNumber);
		}
	}
}
