/*
 * Runs the success screen. Enabling it opens menu_1 and stores the phone number through GameState.
 * GotoMenu2 swaps to menu_2. Meloring opens a web view chosen by the current language, then posts
 * BaseMenu.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SuccessMenu : MonoBehaviour
{

	public GameObject menu_1;
	public GameObject menu_2;
	
	private GameObject currentMenu;
	
	public void Start () {

		NotificationCenter.DefaultCenter().AddObserver(this,"GotoMenu2");
		NotificationCenter.DefaultCenter().AddObserver(this,"Meloring");
	}
	
	public void OnEnable () {
		//go to the first menu
		currentMenu = menu_1;
		currentMenu.SetActiveRecursively(true);
		
		//save phone number in the device
		GameState.GetInstance().savePhoneNumber();
		// Set only after the save call, so the flag follows a stored number.
		GameState.GetInstance().isNumber =true;
	
	}
	
	public IEnumerator GotoMenu2(){
		currentMenu.SetActiveRecursively(false);
		currentMenu = menu_2;
		// Waits one frame between hiding menu_1 and showing menu_2.
		yield return null;
		currentMenu.SetActiveRecursively(true);
	
	}
	
	public void Meloring(){
		//for android
		 if (GameState.GetInstance().currentLanguage ==Language.Russian)
		{
			EtceteraAndroid.showWebView("https://www.mobile-operator.example/tones/ru/?utm_source=app&utm_medium=game&utm_campaign=game");
		}else if(GameState.GetInstance().currentLanguage ==Language.Ukrainian){
			EtceteraAndroid.showWebView("https://www.mobile-operator.example/tones/uk/?utm_source=app&utm_medium=game&utm_campaign=game");
		}else{
			// Any language other than the two checked above gets this default page.
			EtceteraAndroid.showWebView("https://www.mobile-operator.example/tones/en/?utm_source=app&utm_medium=game&utm_campaign=game");
		}
		NotificationCenter.DefaultCenter().PostNotification(this, "BaseMenu");
	}
}
