using UnityEngine;

/// <summary>
/// Holds only empty Unity callbacks, so it has no effect at runtime.
/// </summary>
public class MoveMenu : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
