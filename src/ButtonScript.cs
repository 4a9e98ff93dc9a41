using UnityEngine;

/// <summary>
/// Press feedback of a card's buttons.
/// </summary>
public class ButtonScript : MonoBehaviour
{
	/// <summary>
	/// Pressed shrinks the object a little; released makes it bounce back to its size.
	/// </summary>
	public void effectScale(GameObject target, bool pressed)
	{
		if (pressed)
		{
			iTween.ScaleTo(target, iTween.Hash("x", 0.9f, "y", 0.9f, "time", 0.1f));
			return;
		}
		iTween.ScaleTo(target, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.1f));
		iTween.ScaleTo(target, iTween.Hash("x", 1f, "y", 1f, "time", 0.1f, "delay", 0.1f));
	}
}
