/*
 * Subclass of CardsController that adds only an empty constructor, inheriting everything else.
 */
using UnityEngine;




public class SMCardsController : CardsController {

	public SMCardsController () {
	}

}
