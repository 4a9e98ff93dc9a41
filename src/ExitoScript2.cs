/*
 * Tints this object's sprite by the active user's age (3, 4 or 5), with RGB given as 0–255 and
 * divided by 255; any other age keeps the sprite's colour.
 */
using UnityEngine;

public class ExitoScript2 : MonoBehaviour {

	void Start() {
		switch(GameState.Instance.ActiveUserAge){
		case 3:
			this.GetComponent<tk2dSprite>().color = new Color(4f/255f,184f/255f,225f/255f,1f);
			break;
		case 4:
			this.GetComponent<tk2dSprite>().color = new Color(167f/255f,200f/255f,51f/255f,1f);
			break;
		case 5:
			this.GetComponent<tk2dSprite>().color = new Color(252f/255f,192f/255f,12f/255f,1f);
			break;
		default:
			break;
		}
	}

	void Update() {
	}
}
