/*
 * One letter tile of the visual dictionary: updateLetra sets its sprite from the upper-case
 * letter, and selecting it clears every highlight through the parent, highlights this tile and
 * loads the letter's pictures.
 */
using UnityEngine;

public class letraPrefab : MonoBehaviour {
	public GameObject fondoletra;
	public string letra;
	public DiccionarioVisualScript parent;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	public void updateLetra()
    {
        int index = gameObject.GetComponent<tk2dSprite>().GetSpriteIdByName(letra.ToUpper());
        gameObject.GetComponent<tk2dSprite>().SetSprite(index);
    }

	private void selected()
	{
		parent.desselectAll ();
		fondoletra.SetActive (true);
		parent.goLetra (letra);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
