/*
 * Runs a dialing game: Start picks a digit set by unit (1 to 3, 1 to 6 or 0 to 9), builds five
 * random six-digit numbers and shows them in diales, which needs at least five entries. The keypad
 * handlers each append one digit while the dial holds fewer than six, and borrar removes the last
 * one. llamar plays the success sound if the dial equals any of the five numbers, otherwise the
 * fail sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class telefonoScript : MonoBehaviour {
	public GameObject info;
	public tk2dTextMesh dial;
	public AudioSource fallo,acierto;
	private List<string> telefonos;
	public List<tk2dTextMesh> diales;

	private string[] abcdario;
	// Use this for initialization
	void Start () {
		showInfo();
		dial.text = string.Empty;
		telefonos = new List<string>();
		switch(GameState.Instance.ActiveUserUnit){
		case 1:	
			abcdario = new string[3] {"1","2","3"};
			break;		
		case 2:	
			abcdario = new string[6] {"1","2","3","4","5","6"};
			break;
		case 3:	
			abcdario = new string[10] {"0","1","2","3","4","5","6","7","8","9"};
			break;
		}
		for(int i = 0;i < 5; i++){
			string telefono = string.Empty;
			for(int j = 0;j < 6; j ++){
				// Random.Range with ints excludes the upper bound, so every entry of abcdario can
				// be drawn and digits may repeat.
				telefono += abcdario[Random.Range(0,abcdario.Length)];
			}
			telefonos.Add(telefono);
			diales[i].text = telefono;
		}
	}

	private void goBack(){
		Application.LoadLevel("JuegosSelectorScene");
	}

	private void showInfo(){
		info.SetActive(true);
		info.GetComponent<InfoBoxScript>().showInfoBox();
	}

	private void go1(){
		// Caps the entry at six digits, the length of every generated number.
		if(dial.text.Length >= 6){
			return;
		}
		dial.text += "1";
	}
	private void go2(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "2";
	}
	private void go3(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "3";
	}
	private void go4(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "4";
	}
	private void go5(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "5";
	}
	private void go6(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "6";
	}
	private void go7(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "7";
	}
	private void go8(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "8";
	}
	private void go9(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "9";
	}
	private void go0(){
		if(dial.text.Length >= 6){
			return;
		}		
		dial.text += "0";
	}
	private void borrar(){
		if(dial.text.Length > 0){
			dial.text = dial.text.Remove(dial.text.Length -1);
		}
	}
	/// <summary>
	/// The dial is cleared either way; an empty or partial entry never matches, since every number
	/// has six digits.
	/// </summary>
	private void llamar(){
	
		bool isRight = false;
		foreach (string telef in telefonos){
			if(telef.Equals(dial.text)){
				isRight = true;
			}
		}

		if(isRight){
			dial.text = string.Empty;
			acierto.Play();
		}else{
			dial.text = string.Empty;
			fallo.Play();
		}
	}

	private void hideInfo(){
		StartCoroutine(info.GetComponent<InfoBoxScript>().hide());
	}	
}
