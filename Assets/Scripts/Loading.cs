/*
 * After FadeOutFinish destroys the fade object a frame later, it loads levelName asynchronously,
 * and Update logs the load progress.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	AsyncOperation async;
	
	public string levelName;

	public GameObject fadeOut;

	public IEnumerator FadeOutFinish() {
    	yield return null;
    	Destroy(fadeOut);
    	async = Application.LoadLevelAsync(levelName);
  	}

  	public void Update () {
	  if (async != null) 
	  	Debug.Log(async.progress);
    }
}
