using UnityEngine;

/// <summary>
/// Controller of the crossword card, which the keyboard can type into; the crossword itself is not part of
/// these scripts.
/// </summary>
public class CrucigramaScript : MonoBehaviour
{
}
