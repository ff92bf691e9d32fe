/*
 * Lets the player spend the two pick-up counts on three upgrade gauges, then commit the result to
 * GameState. Each gauge has a Red fill for the saved level and a Green fill that includes pending
 * spending; both start at the stored value divided by 100. The increase and decrease handlers move
 * the chosen gauge's Green fill in 0.01 steps, paying or refunding one pick-up of the type
 * selected by PickUps1 or PickUps2. UpgradeData writes the counts back, copies Green into Red and
 * GameState, then saves.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class UpgradeMenu : MonoBehaviour
{
	/// <summary>
	/// pickups1 spends the white count and pickups2 the brown count. While this is null, increase
	/// and decrease change nothing.
	/// </summary>
	private GameObject currentPickups;
	
	public GameObject pickups1;
	public GameObject pickups2;
	public GameObject arrows;
	
	public UILabel pickupWhite;
	public UILabel pickupBrown;
	
	
	private int pickupWhiteValue;
	private int pickupBrownValue;
	
	//gauges
	public Transform engineEfficiencyGuage;
	public Transform chancePowerUpsGuage;
	public Transform durationPowerups;
	
	
	/// <summary>
	/// Set by the six public wrappers just before they call increase or decrease.
	/// </summary>
	private Transform currentGuage;
	
	private float engineEfficiencyValue;
	private float chancePowerUpsValue;
	private float durationPowerUpsValue;
	
	private UIFilledSprite redEngineEfficiency;
	private UIFilledSprite greenEngineEfficiency;
	
	private UIFilledSprite redChance;
	private UIFilledSprite greenChance;
	
	private UIFilledSprite redDuration;
	private UIFilledSprite greenDuration;
	
	public void Awake(){
		
		// Each gauge needs Red and Green children. They are cached in Awake, which Unity runs
		// before OnEnable, so updateGuages can use them.
		redEngineEfficiency = engineEfficiencyGuage.FindChild("Red").GetComponent<UIFilledSprite>();
		greenEngineEfficiency =engineEfficiencyGuage.FindChild("Green").GetComponent<UIFilledSprite>();
		
		redChance = chancePowerUpsGuage.FindChild("Red").GetComponent<UIFilledSprite>();
		greenChance  = chancePowerUpsGuage.FindChild("Green").GetComponent<UIFilledSprite>();
		
		redDuration = durationPowerups.FindChild("Red").GetComponent<UIFilledSprite>();
		greenDuration = durationPowerups.FindChild("Green").GetComponent<UIFilledSprite>();
	}

	public void Start () {
		NotificationCenter.DefaultCenter().AddObserver(this,"PickUps1");
		NotificationCenter.DefaultCenter().AddObserver(this,"PickUps2");
		NotificationCenter.DefaultCenter().AddObserver(this,"increaseEfficiency");
		NotificationCenter.DefaultCenter().AddObserver(this,"decreaseEfficiency");
		NotificationCenter.DefaultCenter().AddObserver(this,"increaseChance");
		NotificationCenter.DefaultCenter().AddObserver(this,"decreaseChance");
		NotificationCenter.DefaultCenter().AddObserver(this,"increaseDuration");
		NotificationCenter.DefaultCenter().AddObserver(this,"decreaseDuration");
		NotificationCenter.DefaultCenter().AddObserver(this,"UpgradeData");
		StartCoroutine(PickUps1());
}
	
	public void OnEnable () {
		// Each time the menu opens, it selects white and reloads counts and gauges, discarding
		// pending Green changes that were never committed.
		StartCoroutine(PickUps1());
		LoadPickUpData();
		UpdatePickUpData();
		updateGuages();
		
	}
	
	public void updateGuages(){
	
		// Stored values are percentages, for example EngineEfficiency 35 gives a fill of 0.35.
		engineEfficiencyValue = GameState.GetInstance().EngineEfficiency *1f/ 100;
		chancePowerUpsValue = GameState.GetInstance().chancePowerUps * 1f/ 100;
		durationPowerUpsValue= GameState.GetInstance().durationPowerUps * 1f/100;
		
		redEngineEfficiency.fillAmount = engineEfficiencyValue;
		redChance.fillAmount = chancePowerUpsValue;
		redDuration.fillAmount = durationPowerUpsValue;
		
		greenEngineEfficiency.fillAmount =redEngineEfficiency.fillAmount;
		greenChance.fillAmount = redChance.fillAmount;
		greenDuration.fillAmount = redDuration.fillAmount;
	}
	
	public void LoadPickUpData(){
		pickupWhiteValue = GameState.GetInstance().BasePickUpWhite;
		pickupBrownValue = GameState.GetInstance().BasePickUpBrown;
	}
	
	public void UpgradeData(){
		
		//reduce the pick-ups
		GameState.GetInstance().BasePickUpWhite = pickupWhiteValue;
		GameState.GetInstance().BasePickUpBrown = pickupBrownValue;
		
		//plus upgrades		
		redEngineEfficiency.fillAmount = greenEngineEfficiency.fillAmount;
		redChance.fillAmount = greenChance.fillAmount;
		redDuration.fillAmount = greenDuration.fillAmount;		

		engineEfficiencyValue = redEngineEfficiency.fillAmount;
		chancePowerUpsValue =  redChance.fillAmount;
		durationPowerUpsValue= redDuration.fillAmount;
		
		// Rounded to the nearest point, so float drift from repeated 0.01 steps (e.g. 0.4999) still
		// stores 50.
		GameState.GetInstance().EngineEfficiency = Mathf.RoundToInt(engineEfficiencyValue*100);
		GameState.GetInstance().chancePowerUps = Mathf.RoundToInt(chancePowerUpsValue*100);
		GameState.GetInstance().durationPowerUps = Mathf.RoundToInt(durationPowerUpsValue*100);
		
		//save all
		GameState.GetInstance().saveUpgrade();
	}
	
	public void UpdatePickUpData(){
		pickupWhite.text =  pickupWhiteValue.ToString();
		pickupBrown.text = pickupBrownValue.ToString();
	}
	
	public void increaseEfficiency(){
		currentGuage = engineEfficiencyGuage;
		increase();
	}
	
	public void decreaseEfficiency(){
		currentGuage = engineEfficiencyGuage;
		  decrease();
	}
	
	public void increaseChance(){
		currentGuage = chancePowerUpsGuage;
		increase();
	}
	
	public void decreaseChance(){
		currentGuage = chancePowerUpsGuage;
		decrease();
	}
	
	public void increaseDuration(){
		currentGuage = durationPowerups;
		increase();	
	}
	
	public void decreaseDuration(){
		currentGuage = durationPowerups;
		decrease();
	}
	
	private void increase(){
	
	UIFilledSprite gauge =currentGuage.FindChild("Green").GetComponent<UIFilledSprite>();
	//compute white pick ups
		if(currentPickups == pickups1 && pickupWhiteValue >0){
			if(gauge.fillAmount >=1)
			return;
			
			gauge.fillAmount += 0.01f;
			pickupWhiteValue--;
			UpdatePickUpData();
		//compute brown picks ups	
		}else if(currentPickups == pickups2 && pickupBrownValue>0){
			if(gauge.fillAmount >=1)
			return;
			
			gauge.fillAmount += 0.01f;
			pickupBrownValue--;
			UpdatePickUpData();
		}
	}
	
	private void decrease(){
	
		UIFilledSprite gauge = currentGuage.FindChild("Green").GetComponent<UIFilledSprite>();
		// Green never drops below red: the saved points are already paid for.
		UIFilledSprite saved = currentGuage.FindChild("Red").GetComponent<UIFilledSprite>();
	//compute white pick ups
		if(currentPickups == pickups1 && pickupWhiteValue < GameState.GetInstance().BasePickUpWhite){
			if(Mathf.RoundToInt(gauge.fillAmount*100) <= Mathf.RoundToInt(saved.fillAmount*100))
			return;
			
			gauge.fillAmount -= 0.01f;
			pickupWhiteValue++;
			UpdatePickUpData();
		//compute brown picks ups	
		}else if(currentPickups == pickups2 && pickupBrownValue < GameState.GetInstance().BasePickUpBrown){
			if(Mathf.RoundToInt(gauge.fillAmount*100) <= Mathf.RoundToInt(saved.fillAmount*100))
			return;
			
			gauge.fillAmount -= 0.01f;
			pickupBrownValue++;
			UpdatePickUpData();
		}
	}
	
	public void OnDisable(){
		// Hides the arrows while the menu is closed; PickUps1 shows them again when the menu is
		// next enabled.
		arrows.SetActiveRecursively(false);
	}
	
	public IEnumerator PickUps1()
	{
		Debug.Log("pick ups 1");
		currentPickups= pickups1;
		yield return null;
		// Shows the arrows one frame after the selection and moves them onto the white pick-up
		// display.
		arrows.SetActiveRecursively(true);
		arrows.transform.position = currentPickups.transform.position;
	}
	
	public IEnumerator PickUps2()
	{
		currentPickups= pickups2;
		yield return null;
		// Only moves the arrows, since PickUps1 already showed them when the menu opened.
		arrows.transform.position =currentPickups.transform.position;
	}
}
