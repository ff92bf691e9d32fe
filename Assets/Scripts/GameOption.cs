/*
 * Keeps the chosen UI language consistent across Localization, a row of language buttons and saved
 * data. Language and reset-confirmation notifications registered in Start arrive at the same-named
 * methods. Each language handler goes through currentLanguage, which sets Localization's language,
 * presses the matching button, releases the others and saves. Start applies the language already
 * held in GameState.
 */
using UnityEngine;

public class GameOption : MonoBehaviour {
  /// <summary>
  /// These codes double as 1-based button positions: code n presses buttons[n-1].
  /// </summary>
  int en = 1;
  int ru = 2;
  int uk = 3;

  
  public int currentLang;
  public UIButtonOffset[] buttons;
  public UIButtonOffset resetBtn;
  public UILocalize upgradeLabel;

  public void Start() {

    NotificationCenter.DefaultCenter().AddObserver(this, "English");
    NotificationCenter.DefaultCenter().AddObserver(this, "Russian");
    NotificationCenter.DefaultCenter().AddObserver(this, "Ukrainian");
    NotificationCenter.DefaultCenter().AddObserver(this, "confirmResetUpgrades");
    NotificationCenter.DefaultCenter().AddObserver(this, "noConfirmResetUpgrades");
    currentLanguage(GameState.GetInstance().currentLanguage);

  }

  ///////////////////////////////////////////////////////////////////////
  // Chech the language and manage the buttons for displaying
  //////////////////////////////////////////////////////////////////////
  public void English() {
    currentLanguage(en);
  }

  public void Russian() {
    currentLanguage(ru);
  }

  public void Ukrainian() {
    currentLanguage(uk);
  }
  
  public void noConfirmResetUpgrades() {
    resetBtn.gotoUp();
  }

  /// <summary>
  /// After confirmation, the reset button is hidden and the upgrade label is switched to the "No
  /// upgrades" key.
  /// </summary>
  public void confirmResetUpgrades() {
    resetBtn.gotoUp();
    resetBtn.gameObject.active = false;
    upgradeLabel.setKey("No upgrades");
  }

  /// <summary>
  /// currentLanguage(2) selects Russian and presses buttons[1]. An unknown code leaves Localization
  /// unchanged and releases every button, and SaveLanguage then stores whatever language
  /// Localization actually has.
  /// </summary>
  private void currentLanguage(int lang) {
    currentLang = lang;
    if(lang == en) {
      Localization.instance.currentLanguage = "English";
    }
    else if (lang == ru){
      Localization.instance.currentLanguage = "Russian";
    }
    else if (lang == uk) {
      Localization.instance.currentLanguage = "Ukrainian";
    }

    for(int countButton = 1; countButton <= buttons.Length; countButton++) {
      if(countButton != currentLang)
        buttons[countButton-1].gotoUp();
      else 
        buttons[countButton-1].gotoDown();
    }

    SaveLanguage();
  }

  public void SaveLanguage() {
    int saveLanguage = 0;

    // Any language name other than these three saves 0.
    switch(Localization.instance.currentLanguage) {
      case "English":
        saveLanguage = en;
        break;
      case "Russian":
        saveLanguage = ru;
        break;
      case "Ukrainian":
        saveLanguage = uk;
        break;
    }
    Debug.Log("save current Language");
    GameState.GetInstance().currentLanguage = saveLanguage;
    SaveData.GetInstance().savelanguage(saveLanguage);
  }
}
