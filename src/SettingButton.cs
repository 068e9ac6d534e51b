/*
 * Slides a settings panel between two anchored positions, depending on whether its toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingButton : MonoBehaviour
{
	public Toggle toggle;
	public float smoothing;
	public Vector3 start;
	public Vector3 finish;

	private RectTransform setting;

	private void Awake ()
	{
		setting = GetComponent<Transform> () as RectTransform;
	}

	private void FixedUpdate ()
	{
		if(toggle.isOn)
			setting.anchoredPosition = Vector3.Lerp (setting.anchoredPosition, finish, smoothing * Time.deltaTime);
		else
			setting.anchoredPosition = Vector3.Lerp (setting.anchoredPosition, start, smoothing * Time.deltaTime);
	}
}
