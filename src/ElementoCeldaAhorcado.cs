using UnityEngine;

/// <summary>
/// Cell element for the word-guessing game; it adds no behaviour to ElementCelda.
/// </summary>
public class ElementoCeldaAhorcado : ElementCelda {
  
    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }
}
