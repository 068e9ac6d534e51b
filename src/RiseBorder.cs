/*
 * Handles the tap that places a revived hero. The tap point becomes the hero's new position, a
 * platform is spawned beneath it, and the revive price is charged from PlayerPrefs. The price then
 * goes up, and the border hides until RiseButton shows it again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RiseBorder : MonoBehaviour, IPointerDownHandler
{
	public RespawnPlatform respP;
	public RiseButton riseButton;
	public AudioClip riseSound;
	public ParticleSystem riseEffect;

	public string saveData;
	private Image image;

	private void Awake()
	{
		image = GetComponent<Image>();
	}
	
	public void OnPointerDown (PointerEventData data)
	{
		// ScreenToWorldPoint returns a Vector3, and assigning it to a Vector2 drops its z.
		Vector2 touchPos = Camera.main.ScreenToWorldPoint(data.position);

		GameController.instance.SetPlayMod(1);

		PlayerManage.instance.SetRigidbodyPosition(touchPos.x, touchPos.y);
		PlayerManage.instance.SetBodyVelocity(0, 0);

		// The platform appears 1.5 units to the right of and 5 units below the tap, in world
		// units.
		Vector2 platformPos = new Vector2(touchPos.x + 1.5f, touchPos.y - 5f);
		
		respP.Spawn(platformPos);
		AudioController.instance.PlaySingle(riseSound);
		riseEffect.Play();
		// For example, with a price of 5 and 12 saved, 7 remains. The price then rises to 7 for
		// the next revive.
		PlayerPrefs.SetInt(saveData, PlayerPrefs.GetInt(saveData) - riseButton.price);
		GameController.instance.UpdateResources();
		GameController.instance.ArtefactManager(3, 3, 3, 3);
		riseButton.price += 2;
		riseButton.UpdateText();
		// Hiding the border image keeps a second tap from reviving again until RiseButton enables
		// it.
		image.enabled = false;
	}
}
