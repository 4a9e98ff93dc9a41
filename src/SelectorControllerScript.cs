/*
 * Unit menu: on start it sets the auxiliary index to -1 and picks gusano's sprite by the active
 * unit, and each goTo method then opens one activity scene by name.
 */
using UnityEngine;

public class SelectorControllerScript : MonoBehaviour {
	public GameObject gusano;
	// Use this for initialization
	void Start () {
		GameState.Instance.ActiveUserAuxiliarIndex = -1;
		
		// Units 1, 2 and 3 each pick their own sprite index; any other unit leaves gusano's sprite
		// as it was set in the scene.
		switch (GameState.Instance.ActiveUserUnit) {
		case 1:
			gusano.GetComponent<tk2dSprite>().SetSprite(5);	
			break;
		case 2:
			gusano.GetComponent<tk2dSprite>().SetSprite(29);	
			break;
		case 3:
			gusano.GetComponent<tk2dSprite>().SetSprite(7);
			break;
			
		default:
			break;
		}
	}

	private void goToGenerador(){
		Application.LoadLevel("CreateTextScene");
	}

	private void goToBits(){
		Application.LoadLevel("DiccionarioScene");
		
	}

	private void goToTrazo(){
		Application.LoadLevel("TrazoSelector");
		
	}

	private void goToPictos(){
		Application.LoadLevel("PictosScene");
		
	}

	private void goToCuento(){
		Application.LoadLevel("CuentosScene");
		
	}

	private void goToLibro(){
		Application.LoadLevel("LibroScene");
	}

	private void goToAlumnos(){
		Application.LoadLevel("AlumnosScene");
	}

	private void goToJuegos(){
		Application.LoadLevel("JuegosSelectorScene");
	}

}
