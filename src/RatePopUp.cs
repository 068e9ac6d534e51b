/*
 * Offers a one-time rating prompt once the score reaches a threshold. A declined or completed
 * prompt is remembered in PlayerPrefs, so it never appears again.
 */
using UnityEngine;

public class RatePopUp : MonoBehaviour
{
	public string rateText;						// Text to prompt the user with.
	public string rateUrl;						// Link to the app on the Android market.
	public float requireToRate;

	private bool rated;

	private void Awake ()
	{
		if (PlayerPrefs.GetInt ("RatePopUp") == 1)
			rated = true;
	}

	public void RateDialogPopUp ()
    {
		if (!rated && GameController.instance.GetScore () >= requireToRate)
        {
			// The flag is set before the popup opens, so repeated calls in the same session cannot
			// stack popups.
			rated = true;

			AndroidRateUsPopUp myPopup = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
			myPopup.addEventListener("complete", OnRatePopUpClose);
		}
	}

	private void OnRatePopUpClose (CEvent e)
	{
		(e.dispatcher as AndroidRateUsPopUp).removeEventListener("complete", OnRatePopUpClose);
		
		// Only the results "DECLINED" and "RATED" store the flag. Any other result leaves the key
		// unchanged, so a later Awake can allow the prompt again.
		string result = e.data.ToString();
		
		switch(result)
		{
			case "DECLINED":
				PlayerPrefs.SetInt ("RatePopUp", 1);
				break;
			case "RATED":
				PlayerPrefs.SetInt ("RatePopUp", 1);
				break;
		}
		
	}
}
