/*
 * Shows the success screen at the end of a game and leaves it for the game selector. showExito
 * activates the success prefab and scales its image in with an elastic tween. When stars are
 * enabled, it swaps the image and tint by star count and user age, then plays the success sound
 * and the confetti. With stars shown, playAudioExito follows the success sound with a clip picked
 * by the star count. onRelease pauses the game and loads the selector scene a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExitoScript : MonoBehaviour
{
    private const int kImageEnglish = 11;
    private const int kImageValencia = 9;
    private const int kImageCastellano = 10;
    private const int kImageBien = 15;
    private const int kImageMal = 16;

    //Particulas
    public ParticleSystem particulasEstrella1;
    public ParticleSystem confetiDelante;
    public ParticleSystem confetiDelante1;
    public ParticleSystem confetiDetras;
    public ParticleSystem confetiDetras2;

    //Audio
    public AudioSource audioSourceEstrella3;
    public AudioSource audioSourceExito;
    public AudioSource audioSourceFallo;
    public AudioClip clip0Estrellas;
    public AudioClip clip1Estrella;
    public AudioClip clip2Estrellas;
    public AudioClip clip3Estrellas;
    public GameObject exitoPrefab;
    public GameObject imageExito;

    /// <summary>
    /// Star count read by showWithStars and playAudioExito. Only 0 to 3 are handled; other values
    /// keep the current sprite and clip.
    /// </summary>
    public int starts;
    private PList hsPlist;
    //limite de errores para puntuar 3 estrellas
    private int minis;
    /// <summary>
    /// Duration in seconds of the scale-in tweens.
    /// </summary>
    private float timeToShow = 1;
    

    // Use this for initialization
    void Start()
    {

    }
    
    /// <summary>
    /// Pauses the game through GameState, then loads the scene from a coroutine that first yields
    /// one frame.
    /// </summary>
    public void onRelease()
    {
        Debug.Log("On release del exito...");
        GameState.Instance.setGamePaused(true);
        StartCoroutine( goToMainView() );
    }
    
    private IEnumerator goToMainView()
    {
        Debug.Log("On release del exito... " + starts);
        yield return 0;

        Application.LoadLevel( "JuegosSelectorScene" );
    }
    
    private void goNext( int num )
    {
    }
    
    public void selectLanguageImage()
    {
    }
    
    private void saveDB()
    {
    }
    
    public IEnumerator showExito()
    {
        exitoPrefab.SetActive(true);
        iTween.ScaleTo( imageExito, iTween.Hash("x",1f, "y",1f, "z",1f, "time", timeToShow,"easeType", iTween.EaseType.easeOutElastic)); 
#region Show with starts

        if( GameState.Instance.ShowStars == true )
        {
            showWithStars();
        }
        #endregion
        playSoundExito();
        rainConfeti();
        yield return 0;
    }
    
    
    /// <summary>
    /// Zero or one star shows the kImageMal sprite, and two or three show kImageBien. Ages 3, 4 and
    /// 5 each get their own tint; any other age keeps the sprite's colour. The scale tween repeats
    /// the one in showExito with the same target and duration.
    /// </summary>
    public void showWithStars()
    {

        switch (starts)
        {
        case 0:
            imageExito.GetComponent<tk2dSprite>().SetSprite(kImageMal);
            break;
        case 1:
            imageExito.GetComponent<tk2dSprite>().SetSprite(kImageMal);
            break;
        case 2:
            imageExito.GetComponent<tk2dSprite>().SetSprite(kImageBien);
            break;
        case 3:
            imageExito.GetComponent<tk2dSprite>().SetSprite(kImageBien);
            break;
        default:
            break;
        }
        Debug.Log("(showWithStars : " + starts);
        
        switch ( GameState.Instance.ActiveUserAge )
        {
            case 3:
                imageExito.GetComponent<tk2dSprite>().color = new Color(4/255f,148/255f,224/255f,255/255f);
                break;
            case 4:
                imageExito.GetComponent<tk2dSprite>().color = new Color(167/255f,200/255f,51/255f,255/255f);
                break;
            case 5:
                imageExito.GetComponent<tk2dSprite>().color = new Color(252/255f,192/255f,12/255f,255/255f);
                break;
            default:
                break;
            
        }
        
        iTween.ScaleTo( imageExito, iTween.Hash("x",1f, "y",1f, "z",1f, "time", timeToShow,"easeType", iTween.EaseType.easeOutElastic)); 

        // The clip choice waits until the success sound that showExito starts in the same call
        // has finished, so it follows it.
        StartCoroutine(playAudioExito(starts));
    }
    
    
    /// <summary>
    /// The first yield matters because showExito calls showWithStars before playSoundExito. Without
    /// it, the loop would end at once and the star clip would be set on the shared source.
    /// playSoundExito would then play the star clip instead of the success sound. An out-of-range
    /// count keeps the current clip and plays it again.
    /// </summary>
    private IEnumerator playAudioExito(int estrellas)
    {
        yield return 0;
        while (audioSourceExito.isPlaying) { yield return 0; }
        switch( estrellas )
        {
        case 0:
            audioSourceExito.clip = clip0Estrellas;
            break;
        case 1:
            audioSourceExito.clip = clip1Estrella;
            break;
        case 2:
            audioSourceExito.clip = clip2Estrellas;
            break;
        case 3:
            audioSourceExito.clip = clip3Estrellas;
            break;
        }
        audioSourceExito.Play();
    }
    
    private void playSoundExito()
    {
        audioSourceExito.Play();
    }
    
    private void playSoundFallo()
    {
        audioSourceFallo.Play();
    }
    
    /// <summary>
    /// Both confetti emitters get the same rate curve, with constantMax 100, before they and the
    /// star particles start.
    /// </summary>
    public void rainConfeti()
    {
        ParticleSystem.MinMaxCurve velocityCurveMax;
        velocityCurveMax = new ParticleSystem.MinMaxCurve();
        
        ParticleSystem.EmissionModule emissionDelante   = confetiDelante.emission;
        ParticleSystem.EmissionModule emissionDetras    = confetiDetras.emission;
        
        velocityCurveMax.constantMax = 100;
        
        emissionDelante.rate    = velocityCurveMax;
        emissionDetras.rate     = velocityCurveMax;
        
        confetiDelante.Play();
        confetiDetras.Play();
        particulasEstrella1.Play();
    }
    
    /// <summary>
    /// Plays the given particle system once delay seconds have passed.
    /// </summary>
    private IEnumerator showParticulasAfterDelay(ParticleSystem particulas, float delay)
    {
        yield return new WaitForSeconds(delay);
        particulas.Play();
    }
    
    public void playAudio3Stars()
    {
        audioSourceEstrella3.Play();
    }    
}
