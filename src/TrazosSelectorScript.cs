/*
 * Lays out one thumbnail per tracing exercise of the current unit, each cloned from miniatura with
 * a 1-based index and matching sprite.
 */
using UnityEngine;

public class TrazosSelectorScript : MonoBehaviour {
	public GameObject miniatura;
	// Use this for initialization
	void Start () {
		// Clears any selection; unit 1 gets 4 thumbnails, units 2 and 3 get 7, and other units
		// none.
		GameState.Instance.ActiveUserAuxiliarIndex = -1;
		switch(GameState.Instance.ActiveUserUnit){
		case 1:
			paintTrazos(4);
			break;
		case 2:
			paintTrazos(7);
			break;
		case 3:
			paintTrazos(7);
			break;
		}
	}

	private void paintTrazos(int scenes){
		int positionX = 195;
		int positionY = 561;
		int incrementX = 211;
		int incrementY = 156;

		for(int i = 0;i < scenes; i++){
			GameObject go = Instantiate(miniatura) as GameObject;
			go.GetComponent<TrazoMiniScript>().index = i+1;
			go.GetComponent<TrazoMiniScript>().miniatura.SetSprite("trazo_u" + GameState.Instance.ActiveUserUnit + "_" + (i + 1) + "_mini");
			go.transform.position = new Vector3(positionX,positionY,-2);
			positionX = positionX + incrementX;
			// The row wraps after i = 3, so the first row holds four (x = 195, 406, 617, 828) and
			// later rows three, each 156 lower.
			if(i % 3 == 0 && i != 0){
				positionX = 195;
				positionY = positionY - incrementY;
			}
			go.SetActive(true);
		}
	}
}
