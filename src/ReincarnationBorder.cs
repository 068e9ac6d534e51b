/*
 * Lets the player tap where the revived hero reappears. The touch point becomes the player's
 * position with zero velocity, and a respawn platform spawns below it. The border then hides
 * itself until ReincarnationButton re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ReincarnationBorder : MonoBehaviour, IPointerDownHandler {

	public RespawnPlatform respP;
	public ReincarnationButton riseButton;
	
	public AudioClip soundReincarnation;

	public ParticleSystem p;

	private Image image;
	
	void Awake() {
		image = GetComponent<Image>();
	}

	public void OnPointerDown (PointerEventData data) {
		Vector3 touchPos = Camera.main.ScreenToWorldPoint(data.position); 
		
		GameController.instance.SetPlayMod(1);

		PlayerManage.instance.SetRigidbodyPosition(touchPos.x, touchPos.y);
		PlayerManage.instance.SetBodyVelocity(0, 0);

		// The platform goes 1.5 units right of and 5 below the tap.
		Vector2 newPos = new Vector2(touchPos.x + 1.5f, touchPos.y-5);
		respP.Spawn(newPos);

		AudioController.instance.PlaySingle(soundReincarnation);
		p.Play();
		
		GameController.instance.ArtefactManager(1, 1, 1, 1);

		image.enabled = false;
	}
}
