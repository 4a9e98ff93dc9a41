/*
 * Back-navigation handlers that each load a fixed scene by name; the encyclopedia and
 * song-selector handlers choose between the card selector and the card viewer by whether GameState
 * holds an active lesson, -1 meaning none.
 */
using UnityEngine;

public class AtrasSelectorScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void atras(){
		Application.LoadLevel("AgeSelector");
	}

	private void atrasTrimestreSelector(){
		Application.LoadLevel("SelectorTrimesteScene");		
	}

	private void atrasVisorFichas(){
		Application.LoadLevel("SelectorFichasScene");
	}

	/// <summary>
	/// Makes the same choice as atrasSelectorCanciones, but first resets the selected video to an
	/// empty string.
	/// </summary>
	private void atrasEnciclopedia(){
		GameState.Instance.CurrentVideoSelected = System.String.Empty;
		if (GameState.Instance.ActiveUserLesson == -1) {
			Application.LoadLevel("SelectorFichasScene");
		} else {
			Application.LoadLevel("VisorFichasScene");
		}
	}

	private void atrasSelectorCanciones(){
		if (GameState.Instance.ActiveUserLesson == -1) {
			Application.LoadLevel("SelectorFichasScene");
		} else {
			Application.LoadLevel("VisorFichasScene");
		}
	}
}
