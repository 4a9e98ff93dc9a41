using UnityEngine;

/// <summary>
/// A grid cell of a card, where an element is drawn.
/// </summary>
public class ElementCelda : MonoBehaviour
{
}
