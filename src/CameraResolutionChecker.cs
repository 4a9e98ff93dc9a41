using UnityEngine;

/// <summary>
/// Start has an empty body, so this component does nothing when the scene runs.
/// </summary>
public class CameraResolutionChecker : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
}
