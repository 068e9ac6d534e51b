/*
 * Starts the Google Play connection and a banner request, then after time seconds plays a sound
 * and enables the Loading component.
 */
using UnityEngine;
using System.Collections;

public class TimerLoading : MonoBehaviour {

	public float time;
	
	public AudioSource source;

	private Loading loading;

	void Awake() {
		loading = GetComponent<Loading>();
	}

	IEnumerator Start() {
		SA_Singleton<GooglePlayConnection>.instance.connect();
		BannerManage.instance.LoadBanner("LevelStart", false);
        yield return new WaitForSeconds(time);
		source.Play();
		loading.enabled = true;
	}
}
