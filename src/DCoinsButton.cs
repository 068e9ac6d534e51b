/*
 * Doubles coin income for a limited time once a shrinking cooldown bar empties, with duration and
 * recharge speed set by the saved skill level. Update drains the bar, and a press switches the
 * multiplier to 2. When the timer runs out, the multiplier returns to 1 and the bar refills to
 * start over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DCoinsButton : MonoBehaviour, IPointerDownHandler {

	public Transform doubleCoinsBar;
	
	public Sprite[] sprites;

	public Text timesInf; 
	public string skillData;

	private int doubleCoinsLvl;

	private Image image;

	private float time;
	
	private float timeWork;

	private float speedCoolDown;
	
	private bool canUse;
	private bool use;

	private Vector2 timeCoolDown = new Vector2(1, 1);
	private bool coolDown = true; 

	void Awake() {
		doubleCoinsLvl = PlayerPrefs.GetInt(skillData);
		image = GetComponent<Image>();
	}

	/// <summary>
	/// Level 0 recharges at 0.03 of the bar per second, about 33 seconds from full; level 2 at 0.05
	/// takes 20.
	/// </summary>
	void Start() {
		SetDoubleCoins(1);
		if(doubleCoinsLvl == 0){
			timeWork = 10f;
			speedCoolDown = 0.03f;
		}

		if(doubleCoinsLvl == 1){
			timeWork = 15f;
			speedCoolDown = 0.04f;
		}

		if(doubleCoinsLvl == 2){
			timeWork = 20f;
			speedCoolDown = 0.05f;
		}
	}

	void Update() {
		if(coolDown && PlayerManage.instance.speedFactor > 0.1f) {
			CoolDown();
		}
		if(use) {
			DoubleCoins();
		}
	}

	void CoolDown() {
		timeCoolDown.x -= Time.deltaTime * speedCoolDown;
		timeCoolDown.y -= Time.deltaTime * speedCoolDown;
		
		if(timeCoolDown.x < 0.01f) {
			coolDown = false;
			timeCoolDown.x = 0;
			timeCoolDown.y = 0;
			canUse = true;
		}
		doubleCoinsBar.localScale = timeCoolDown;
	}
	void DoubleCoins() {
		time -= Time.deltaTime;
		// Truncates, so 9.7 seconds left shows as 9.
		timesInf.text = "" + (int)time;
		if(time < 0.01f) {
			use = false;
			SetDoubleCoins(1);
			timeCoolDown.x = 1;
			timeCoolDown.y = 1;
			coolDown = true;
		}
	}
	void SetDoubleCoins(int value) {
		GameController.instance.SetMultiplyCoins(value);
		// Multiplier 1 shows sprites[0] and 2 shows sprites[1]; the countdown label is visible
		// only while doubled.
		image.sprite = sprites[value - 1];
		timesInf.enabled = (value > 1);
	}

	public void OnPointerDown(PointerEventData data) {
		if(canUse && Time.timeScale != 0) {
			time = timeWork;
			SetDoubleCoins(2);
			use = true;
			canUse = false;
		}
	}
}
