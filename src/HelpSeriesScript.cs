/*
 * Holds a single public image string on a GameObject and has no behaviour of its own.
 */
using UnityEngine;

public class HelpSeriesScript : MonoBehaviour {

	public string image;
}
