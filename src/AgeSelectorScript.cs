/*
 * Resets the shared game state to age 3 with no unit and no lesson. It then toggles an info panel,
 * picks unit 1, 2 or 3 and loads the game selector scene, or quits.
 */
using UnityEngine;

public class AgeSelectorScript : MonoBehaviour
{
	public GameObject info;

	// Use this for initialization
	void Start ()
	{

		GameState.Instance.ActiveUserAge = 3;
		// Unit and lesson start at -1. Only go1, go2 and go3 replace the unit, each just before
		// loading the next scene.
		GameState.Instance.ActiveUserUnit = -1;
		GameState.Instance.ActiveUserLesson = -1;
	}
	
	void goInfo(){
		if (info.activeSelf) {
			info.SetActive(false);
		}
		else{
			info.SetActive(true);
		}
	}
	void go1(){
		GameState.Instance.ActiveUserUnit = 1;
		Application.LoadLevel("JuegosSelectorScene");
	}

	void go2(){
		GameState.Instance.ActiveUserUnit = 2;
		Application.LoadLevel("JuegosSelectorScene");
	}

	void go3(){
		GameState.Instance.ActiveUserUnit = 3;
		Application.LoadLevel("JuegosSelectorScene");
	}

	void cerrar(){
		Application.Quit();
	}

}
