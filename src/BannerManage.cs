using UnityEngine;

public class BannerManage : MonoBehaviour
{
	public static BannerManage instance;

	private void Awake ()
	{
		// Kept across level loads, as MusicManage is; a later copy destroys itself.
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void LoadBanner (string name, bool show)
	{
		AdService.LoadBanner (name);
		if (show)
			AdService.ShowBanner (name);
	}
}
