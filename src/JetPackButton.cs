/*
 * Drives a jetpack button that, while held, burns fuel to push the player up, caps the climb speed
 * and raises the engine pitch. Releasing or sliding off stops thrust, sound and particles. The
 * saved skill level sets tank size and burn rate, and IncreaseFuel tops up the tank.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class JetPackButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler {

	public Sprite[] sprites;
	[HideInInspector]
	public int maxFuel;
	[HideInInspector]
	public int minusFuel;
	public Image unavaible;
	public float fuel;
	public int jetForce;
	public float maxJetSpeed;
	public string skillData;
	
	public Text Text;
	
	private int jetpack;

	public ParticleSystem particles;

	private Rigidbody2D playerBody;
	private Image image;
	
	private bool work;
	
	void Awake() {
		jetpack = PlayerPrefs.GetInt (skillData);
		playerBody = GameObject.FindGameObjectWithTag("Player").rigidbody2D;
		image = GetComponent<Image>();
	}

	/// <summary>
	/// Level 0 gives 60 fuel at 15 per second, four seconds of thrust; level 2 gives 100 at 5,
	/// twenty seconds.
	/// </summary>
	void Start() {
		if(jetpack == 0){
			maxFuel = 60;
			minusFuel = 15;
		}
		if(jetpack == 1){
			maxFuel = 80;
			minusFuel = 10;
		}
		if(jetpack == 2){
			maxFuel = 100;
			minusFuel = 5;
		}
	}

	void Update() {
		Text.text = "" + (int)fuel;
		if(fuel < 1){
			unavaible.enabled = true;
		}else{
			unavaible.enabled = false;
		}
		if(work) {
			print(playerBody.velocity.y);
			if(fuel > 0 && !GameController.instance.GetGamePaused()) {
				fuel -= Time.deltaTime * minusFuel;
				playerBody.AddForce(Vector2.up*jetForce*Time.deltaTime);
				if(playerBody.velocity.y > maxJetSpeed)
					playerBody.velocity = new Vector2(playerBody.velocity.x, maxJetSpeed);
				// From the 0.7 set on press, pitch reaches 1.5 after about 1.6 seconds of thrust.
				if(audio.pitch < 1.5f)
					audio.pitch += Time.deltaTime*0.5f;
				image.sprite = sprites[1];
			}
		}
		// Keeps fuel between 0 and maxFuel, including any overflow added by IncreaseFuel since the
		// last frame.
		fuel = Mathf.Clamp(fuel, 0, maxFuel);
	}

	public void IncreaseFuel(float value) {
		fuel += value;
	}

	public void OnPointerDown(PointerEventData data) {
		audio.pitch = 0.7f;
		work = true;
		particles.Play();
		audio.Play();
	}

	public void OnPointerExit(PointerEventData data) {
		work = false;
		image.sprite = sprites[0];
		audio.Pause();
		particles.Stop();
	}

	public void OnPointerUp(PointerEventData data) {
		work = false;
		image.sprite = sprites[0];
		audio.Pause();
		particles.Stop();
	}
}
