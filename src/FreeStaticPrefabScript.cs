/*
 * Drives one static element prefab. It places the prefab from the element's initial coordinates or
 * a given point, and plays the element's sound for the active user language when tapped. The sound
 * file is loaded lazily from the card's folder through WWW into audioSourceStatic, so Card, Static
 * and Prefab must be set before use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeStaticPrefabScript : MonoBehaviour
{
    private Card card;

    // Prefab del static
    private GameObject prefab;
    private ElementStatic eStatic;
    
    private GameObject mainController;
   
    private bool down;
    private bool staticEnabled = true;
    
    public AudioSource audioSourceStatic;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Show Prefabs Static
    public void showStatics()
    {
        tk2dSprite sprPrefab = prefab.GetComponent<tk2dSprite>();
        // Sorting order is the negated initial Z. An element with PosInitialZ 3 gets order -3 and
        // draws behind one with PosInitialZ 1, which gets order -1.
        sprPrefab.SortingOrder = eStatic.PosInitialZ * -1;
        sprPrefab.scale = new Vector3(1 ,1 ,1);
        prefab.transform.localPosition = new Vector3( eStatic.PosInitialX, eStatic.PosInitialY, 0);
    }
    #endregion

    #region Drag And Drop
    /// <summary>
    /// Works like showStatics but at the given point. The point's z is dropped and the prefab stays
    /// at local z 0.
    /// </summary>
    public void showStaticAtPosition( Vector3 position )
    {
        tk2dSprite sprPrefab = prefab.GetComponent<tk2dSprite>();
        sprPrefab.SortingOrder = eStatic.PosInitialZ * -1;
        sprPrefab.scale = new Vector3(1 ,1 ,1);
        prefab.transform.localPosition = new Vector3( position.x, position.y, 0);
    }
    #endregion
    
    #region TOUCH EVENTS
    public void onDown()
    {
        down = true;
    }
    
    /// <summary>
    /// Acts only on a release that follows onDown on this script. It clears the flag, so a second
    /// release without a new press does nothing.
    /// </summary>
    public void onRelease()
    {
        if( !down ) return;
        down        = false;
        
        if( eStatic.getSoundForLanguage( GameState.Instance.ActiveUserLanguaje ).Length > 0 )
        {
            prefab.GetComponent<ButtonScript>().effectScale( prefab, false );
            playSound();
        }

    }
    #endregion
    
    #region AUDIO
    /// <summary>
    /// Builds a file URL from the card's FolderLocation, a slash and the sound name. It polls one
    /// frame at a time until WWW finishes, then keeps the clip on audioSourceStatic. An empty sound
    /// name loads nothing.
    /// </summary>
    public IEnumerator loadSound()
    {
        if( audioSourceStatic.clip ) yield return null;

        string strAudio = eStatic.getSoundForLanguage( GameState.Instance.ActiveUserLanguaje );

        if( strAudio.Length > 0 )
        {
            WWW wwwResult = new WWW("file://" + card.FolderLocation + "/" + strAudio);
            
            while (!wwwResult.isDone)
            {
                yield return null;
            }
            
            audioSourceStatic.clip = wwwResult.GetAudioClip(false);
        }
    }
    
    public IEnumerator loadSoundAndPlay()
    {
        if( audioSourceStatic.clip ) yield return null;

        string strAudio = eStatic.getSoundForLanguage( GameState.Instance.ActiveUserLanguaje );

        if( strAudio.Length > 0 )
        {
            WWW wwwResult = new WWW("file://" + card.FolderLocation + "/" + strAudio);
            
            while (!wwwResult.isDone)
            {
                yield return null;
            }
            
            audioSourceStatic.clip = wwwResult.GetAudioClip(false);
            audioSourceStatic.Play();
        }

    }
    
    /// <summary>
    /// Does nothing when the element has no sound for this language or the source is already
    /// playing. With no clip yet, it loads and plays through loadSoundAndPlay; otherwise it plays
    /// the loaded clip.
    /// </summary>
    public void playSound()
    {
        if ( eStatic.getSoundForLanguage( GameState.Instance.ActiveUserLanguaje ).Length == 0) return;
        if ( audioSourceStatic.isPlaying ) return;

        if ( audioSourceStatic.clip == false )
        {
            StartCoroutine(loadSoundAndPlay());
            return;
        }

        audioSourceStatic.Play();
    }
    
    /// <summary>
    /// Unlike playSound, this never loads a clip. If none is loaded when the delay ends, nothing
    /// plays.
    /// </summary>
    public IEnumerator playSoundWithDelay( float delay )
    {
        yield return new WaitForSeconds( delay );
        if ( audioSourceStatic.clip )
        {
            if( !audioSourceStatic.isPlaying)
            {
                audioSourceStatic.Play(); 
            }
        }
    }
    
    public void stopSound()
    {
        if( audioSourceStatic.isPlaying ) 
            audioSourceStatic.Stop();
    }
    #endregion
    

    #region Set and get

    public GameObject Prefab
    {
        set { prefab = value; }
        get { return prefab; }
    }

    public ElementStatic Static
    {
        set { eStatic = value; }
        get { return eStatic; }
    }

    public GameObject MainController
    {
        set { mainController = value; }
        get { return mainController; }
    }

    public bool Enabled
    {
        set { staticEnabled = value; }
        get { return staticEnabled; }
    }

    public Card Card
    {
        set { card = value; }
        get { return card; }
    }
    #endregion

}
