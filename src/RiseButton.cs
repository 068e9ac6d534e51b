/*
 * Starts a revive when the hero is dead and enough emeralds are saved, by calling the game
 * controller's Rise and showing the tap border. Otherwise it shows a native dialog. The button
 * label mirrors the current price, which RiseBorder raises after each revive.
 */
using UnityEngine;
using UnityEngine.UI;

public class RiseButton : MonoBehaviour
{
	public int price;
	public Text text;
	public Image riseBorder;

	public void OnClick ()
	{
		// The check reads the "Emerald" key, while RiseBorder deducts from its own saveData key.
		int emeraldAmount = PlayerPrefs.GetInt("Emerald");
		if (GameController.instance.GetHeroDead() && emeraldAmount >= price)
		{
			GameController.instance.Rise();
			riseBorder.enabled = true;
		}
		else
		{
			// A failed check shows the same dialog whether the hero is still alive or short of
			// emeralds.
			DialogPopUp ();
		}
	}

	private void Start()
	{
		UpdateText();
	}

	public void UpdateText ()
	{
		text.text = string.Empty + price;
	}

	private void DialogPopUp()
	{
		AndroidDialog myPopup = AndroidDialog.Create("Not Enough", "Buy 10 emeralds");
		myPopup.addEventListener( "complete", OnDialogClose);
	}
	
	private void OnDialogClose(CEvent e)
	{
		(e.dispatcher as AndroidDialog).removeEventListener( "complete", OnDialogClose);
		
		// Both answers only inform the player: YES shows a notice and NO logs. Nothing is bought
		// here.
		switch( (AndroidDialogResult)e.data) 
		{
		case AndroidDialogResult.YES:
			AndroidMessage.Create("Available soon", "Work in progress");
			break;

		case AndroidDialogResult.NO:
			Debug.Log("No button pressed");
			break;
		}
	}
}
