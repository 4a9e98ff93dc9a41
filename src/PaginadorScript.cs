/*
 * A five-dot page indicator: active(number) first resets every dot to sprite 11, then sets the
 * chosen dot to sprite 12.
 */
using UnityEngine;

public class PaginadorScript : MonoBehaviour {

	public GameObject pagin1;
	public GameObject pagin2;
	public GameObject pagin3;
	public GameObject pagin4;
	public GameObject pagin5;

	private void deselect(){
		pagin1.GetComponent<tk2dSprite>().SetSprite(11);
		pagin2.GetComponent<tk2dSprite>().SetSprite(11);
		pagin3.GetComponent<tk2dSprite>().SetSprite(11);
		pagin4.GetComponent<tk2dSprite>().SetSprite(11);
		pagin5.GetComponent<tk2dSprite>().SetSprite(11);
	}

	/// <summary>
	/// A number outside 1–5 leaves all five dots at sprite 11.
	/// </summary>
	public void active(int number){
		deselect();
		switch (number){
		case 1:
			pagin1.GetComponent<tk2dSprite>().SetSprite(12);
			break;
		case 2:
			pagin2.GetComponent<tk2dSprite>().SetSprite(12);
			break;
		case 3:
			pagin3.GetComponent<tk2dSprite>().SetSprite(12);
			break;
		case 4:
			pagin4.GetComponent<tk2dSprite>().SetSprite(12);
			break;
		case 5:
			pagin5.GetComponent<tk2dSprite>().SetSprite(12);
			break;
		}
	}
}
