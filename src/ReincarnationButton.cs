/*
 * Revives a dead hero using a limited number of charges, and each press also needs a full
 * cooldown. Update drains the bar and shows a prompt once the hero is dead and the cooldown is
 * done. A press spends a charge, calls Rise, shows the reincarnation border for placing the hero,
 * and restarts the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ReincarnationButton : MonoBehaviour, IPointerDownHandler {

	public Transform reincarnationBar;
	
	public Sprite[] sprites;

	public Text timesInf;
	public Text goOnText;

	public string skillData;

	public Image reincarnationBorder;

	private int reincarnationLvl;

	private int times;

	private Image image;

	private float speedCoolDown;
	
	private bool canUse;

	private Vector2 timeCoolDown = new Vector2(1, 1);
	private bool coolDown = true; 

	void Awake() {
		reincarnationLvl = PlayerPrefs.GetInt(skillData);
		image = GetComponent<Image>();
	}

	/// <summary>
	/// Charges and recharge speed per level: 1 charge at 0.015 per second (about 67 seconds), 2 at
	/// 0.0225 (about 44), 3 at 0.03 (about 33).
	/// </summary>
	void Start() {
		goOnText.text = "";
		if(reincarnationLvl == 0){
			times = 1;
			speedCoolDown = 0.015f;
		}
		
		if(reincarnationLvl == 1){
			times = 2;
			speedCoolDown = 0.0225f;
		}
		
		if(reincarnationLvl == 2){
			times = 3;
			speedCoolDown = 0.03f;
		}
	}

	void Update() {
		if(coolDown && PlayerManage.instance.speedFactor > 0.1f) {
			CoolDown();
		}
		if(GameController.instance.GetHeroDead() && canUse) {
			goOnText.text = "Press to go on!";
		}
	}

	void CoolDown() {
		timeCoolDown.x -= Time.deltaTime * speedCoolDown;
		timeCoolDown.y -= Time.deltaTime * speedCoolDown;
		
		if(timeCoolDown.x < 0.01f) {
			coolDown = false;
			timeCoolDown.x = 0;
			timeCoolDown.y = 0;
			image.sprite = sprites[1];
			canUse = true;
		}
		reincarnationBar.localScale = timeCoolDown;
	}

	void UpdateTimes() {
		timesInf.text = "" + times;
	}
	
	/// <summary>
	/// Leaves the label untouched; the new count shows after the next revive.
	/// </summary>
	public void IncreaseTimes(int increaseValue) {
		times += increaseValue;
	}

	public void OnPointerDown(PointerEventData data) {
		if(GameController.instance.GetHeroDead() && times > 0 && canUse){
			canUse = false;
			image.sprite = sprites[0];
			goOnText.text = "";
			timeCoolDown.x = 1;
			timeCoolDown.y = 1;
			times --;
			UpdateTimes();
			GameController.instance.Rise();
			reincarnationBorder.enabled = true;
			coolDown = true;
		}
	}
}
