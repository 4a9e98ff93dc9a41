/*
 * Fills the top bar's title and subtitle and handles back navigation according to the active
 * scene's name; only JuegosSelectorScene is handled, where the title shows the current unit level
 * and going back loads UnitSelector, while any other scene keeps its texts and ignores back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpperBarScript : MonoBehaviour
{
    public tk2dTextMesh titulo;
    public tk2dTextMesh subtitulo;
    // Use this for initialization
    void Start()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        string sceneName = currentScene.name;
        switch (sceneName)
        {
            case "JuegosSelectorScene":
                titulo.text = "NIVEL " + GameState.Instance.ActiveUserUnit;
                subtitulo.text = "JUEGOS";
                break;
            default:
                break;
        }
    }
    void atrasFicha()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        string sceneName = currentScene.name;
        switch (sceneName)
        {

            case "JuegosSelectorScene":
                Application.LoadLevel("UnitSelector");
                break;
            default:
                break;
        }
    }

}
