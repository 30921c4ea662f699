/*
 * Loads the next scene in build order and wraps to index 0 after the last; the current index is
 * captured in Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour {

	int curScene;
	void  Awake (){
		curScene = SceneManager.GetActiveScene().buildIndex;
	}
	
	public void  NextScene (){
		if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1){
			SceneManager.LoadScene(curScene + 1);
		}
		else{
			SceneManager.LoadScene(0);	
		}
	}
}
