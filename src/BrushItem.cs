using UnityEngine;

/// <summary>
/// Empty shell with no behaviour yet.
/// </summary>
public class BrushItem : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
}
