/*
 * Records this thumbnail's index in GameState, then loads the TrazoViewer scene.
 */
using UnityEngine;

public class TrazoMiniScript : MonoBehaviour {
	public int index;
	public tk2dSprite miniatura;

	private void goToTrazo(){
		GameState.Instance.ActiveUserAuxiliarIndex = index;
		Application.LoadLevel("TrazoViewer");
	}
}
