/*
 * Games menu: Start resets the auxiliary index and picks gusano's sprite by unit exactly as
 * SelectorControllerScript does, and each goTo method loads one game scene.
 */
using UnityEngine;

public class SelectorJuegosScript : MonoBehaviour {

	public GameObject gusano;
	// Use this for initialization
	void Start () {
		GameState.Instance.ActiveUserAuxiliarIndex = -1;
		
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

	private void goToNumeros(){
		// Only the number game sets an auxiliary index, 1, before loading BanyoScene; Start sets
		// it back to -1 whenever this menu loads again.
		GameState.Instance.ActiveUserAuxiliarIndex = 1;
		Application.LoadLevel("BanyoScene");
	}

	private void goToCantidadesScene(){
		Application.LoadLevel("CantidadesScene");
	}

	private void goToTelefono(){
		Application.LoadLevel("TelefonoScene");
	}

	private void goToEquivalencias(){
		Application.LoadLevel("EquivalenciaScene");
	}

	private void goToFiguras(){
		Application.LoadLevel("FigurasScene");
	}


	private void goToLaberinto(){
		Application.LoadLevel("LaberintoScene");
	}

	private void goToSeries(){
		Application.LoadLevel("SeriesScene");
	}
}
