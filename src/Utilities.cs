/*
 * Static helpers used across the game: they pick titles and colours for the active unit, test the
 * current date against seasonal windows, build and read paths under the streaming assets folder,
 * run coroutines that load audio or wait, load a tk2d sprite atlas from disk, keep the
 * instructions flag in PlayerPrefs and look up localized texts in a plist. The class holds no
 * instance state. Its static fields are shared by every caller. Many methods read
 * GameState.Instance, so that singleton must exist before they run. The IEnumerator methods only
 * act when run as coroutines.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class Utilities {

	/// <summary>
	/// Components are given directly in the 0–1 range and alpha defaults to 1, unlike the fields
	/// below, which divide 0–255 byte values by 255.
	/// </summary>
	public static Color backgroundColor = new Color(0.964f, 0.945f, 0.905f);
	public static Color AmarilloGarbenorColor = new Color(251.0f / 255.0f, 195.0f / 255.0f, 23.0f / 255.0f);
	public static Color backgroundColorBlue = new Color(194.0f / 255.0f, 243.0f / 255.0f, 240.0f / 255.0f, 255.0f / 255.0f);
	public static Color backgroundColorWhite = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);

	/// <summary>
	/// Components are red 0, green 48/255 ≈ 0.188 and blue 128/255 ≈ 0.502, a dark blue.
	/// </summary>
	public static Color backgroundColorNaranja = new Color(0.0f / 255.0f, 48.0f / 255.0f, 128.0f / 255.0f, 255.0f / 255.0f);

	public const string kLocalizedMessagesFile  = "LocalizedMessages.plist";
	/// <summary>
	/// Members are numbered from 1, so default(tCardSceneSection), which is 0, matches no named
	/// member.
	/// </summary>
	public enum tCardSceneSection {
		kBath = 1,
		kKitchen = 2,
		kDentist = 3,
	};
	private static string defaultLanguaje = "ES";

    /// <summary>
    /// Shared mutable selection that starts at kBath; any caller can change it for later readers.
    /// </summary>
    public static tCardSceneSection cardSceneSection = tCardSceneSection.kBath;

    /// <summary>
    /// Maps the active unit to a title. Unit 0 gives the sixth title, and any value outside 0–5
    /// gives "ERROR".
    /// </summary>
    public static string getTitleCuento()
    {
        switch (GameState.Instance.ActiveUserUnit)
        {
            case 1:
                return "Los tres cerditos";
            case 2:
                return "INFANTIL 4";
            case 3:
                return "INFANTIL 5";
            case 4:
                return "1r PRIMÀRIA";
            case 5:
                return "2n PRIMÀRIA";
            case 0:
                return "3r PRIMÀRIA";
            default:
                return "ERROR";
        }
    }

    /// <summary>
    /// Same mapping as getTitleCuento except for unit 1.
    /// </summary>
    public static string getTitle()
    {
        switch (GameState.Instance.ActiveUserUnit)
        {
            case 1:
                return "Unidad 1: Yo soy así";
            case 2:
                return "INFANTIL 4";
            case 3:
                return "INFANTIL 5";
            case 4:
                return "1r PRIMÀRIA";
            case 5:
                return "2n PRIMÀRIA";
            case 0:
                return "3r PRIMÀRIA";
            default:
                return "ERROR";
        }
    }

    /// <summary>
    /// Primary colour per unit 1–9, built from 0–255 values divided by 255; for example unit 1 is
    /// (90/255, 151/255, 106/255) ≈ (0.353, 0.592, 0.416). Any other unit, including 0, gets the
    /// unit 1 colour.
    /// </summary>
    public static Color getColor1()
    {
        switch (GameState.Instance.ActiveUserUnit)
        {
            case 1:
                return new Color(90.0f / 255.0f, 151.0f / 255.0f, 106.0f / 255.0f);
            case 2:
                return new Color(231.0f / 255.0f, 68.0f / 255.0f, 60.0f / 255.0f);
            case 3:
                return new Color(197.0f / 255.0f, 151.0f / 255.0f, 30.0f / 255.0f);
            case 4:
                return new Color(0.0f / 255.0f, 144.0f / 255.0f, 164.0f / 255.0f);
            case 5:
                return new Color(86.0f / 255.0f, 133.0f / 255.0f, 182.0f / 255.0f);
            case 6:
                return new Color(139.0f / 255.0f, 29.0f / 255.0f, 108.0f / 255.0f);
            case 7:
                return new Color(229.0f / 255.0f, 108.0f / 255.0f, 11.0f / 255.0f);
            case 8:
                return new Color(153.0f / 255.0f, 152.0f / 255.0f, 91.0f / 255.0f);
            case 9:
                return new Color(236.0f / 255.0f, 106.0f / 255.0f, 127.0f / 255.0f);
            default:
                return new Color(90.0f / 255.0f, 151.0f / 255.0f, 106.0f / 255.0f);
        }
    }

    /// <summary>
    /// Lighter companion to getColor1 for units 1–9. The default branch returns getColor1's unit 1
    /// colour, not this method's unit 1 colour.
    /// </summary>
    public static Color getColor2()
    {
        switch (GameState.Instance.ActiveUserUnit)
        {
            case 1:
                return new Color(126.0f / 255.0f, 209.0f / 255.0f, 139.0f / 255.0f);
            case 2:
                return new Color(254.0f / 255.0f, 142.0f / 255.0f, 125.0f / 255.0f);
            case 3:
                return new Color(218.0f / 255.0f, 198.0f / 255.0f, 141.0f / 255.0f);
            case 4:
                return new Color(0.0f / 255.0f, 198.0f / 255.0f, 210.0f / 255.0f);
            case 5:
                return new Color(184.0f / 255.0f, 204.0f / 255.0f, 224.0f / 255.0f);
            case 6:
                return new Color(229.0f / 255.0f, 0.0f / 255.0f, 125.0f / 255.0f);
            case 7:
                return new Color(255.0f / 255.0f, 185.0f / 255.0f, 0.0f / 255.0f);
            case 8:
                return new Color(201.0f / 255.0f, 191.0f / 255.0f, 136.0f / 255.0f);
            case 9:
                return new Color(255.0f / 255.0f, 200.0f / 255.0f, 201.0f / 255.0f);
            default:
                return new Color(90.0f / 255.0f, 151.0f / 255.0f, 106.0f / 255.0f);
        }
    }

    public static bool IsSummer()
    {	
    	// Both bounds are rebuilt for the current year on each call, so the window is 21 June to
    	// 15 September of whichever year it is now.
    	bool isSummer = false;
    	string format  = "yyyy##MM##dd HH*mm*ss";
    	string summerStart = DateTime.Now.Year.ToString() + "##06##21 00*00*00";
    	string summerEnd = DateTime.Now.Year.ToString() + "##09##15 00*00*00";
    	// The same format string builds and parses both strings, so the literal separators match;
    	// the null provider means the current culture.
    	DateTime dtSummerStart = DateTime.ParseExact(summerStart, format, null);
		DateTime dtSummerEnd = DateTime.ParseExact(summerEnd, format, null);
    	DateTime dtNow = DateTime.Now;
    	Debug.Log("Ahora: " + dtNow);
    	Debug.Log("Inicio verano: " + dtSummerStart);
    	Debug.Log("Fin verano: " + dtSummerEnd);
    	
		// Strict comparisons, so the exact start instant (midnight on 21 June) is outside the
		// window.
		if (dtSummerStart < dtNow && dtNow < dtSummerEnd)
		{
			Debug.Log("Estamos en verano.");	
		    isSummer = true;
		}
        return isSummer;
    }

    public static bool IsChristmas()
    {    
        bool isChristmas = false;
        string format  = "yyyy##MM##dd HH*mm*ss";
        // The window starts on 1 December and ends on 7 January of the following year; the year
        // is taken a month back, so in January the window is the one begun the December before.
        string christmasStart = DateTime.Now.AddMonths(-1).Year.ToString() + "##12##01 00*00*00";
        string christmasEnd = (DateTime.Now.AddMonths(-1).Year + 1).ToString() + "##01##07 00*00*00";
        DateTime dtChristmasStart = DateTime.ParseExact(christmasStart, format, null);
        DateTime dtChristmasEnd = DateTime.ParseExact(christmasEnd, format, null);
        DateTime dtNow = DateTime.Now;
        Debug.Log("Ahora: " + dtNow);
        Debug.Log("Inicio navidad: " + dtChristmasStart);
        Debug.Log("Fin navidad: " + dtChristmasEnd);
        
        if (dtChristmasStart < dtNow && dtNow < dtChristmasEnd)
        {
            Debug.Log("Estamos en navidad."); 
            isChristmas = true;
        }
        return isChristmas;
    }

	/// <summary>
	/// Only the length is checked: any six-character string passes. A null name throws on .Length.
	/// </summary>
	public static bool isWorkbookName(string name)
	{
		if(name.Length != 6)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Accepts every name, including null.
	/// </summary>
	public static bool isSheetName(string name)
	{
		return true;
	}

	public static string getWorkbokPlistPath(string workbookId)
	{
		string fullPath = Application.streamingAssetsPath + "/cuadernos/";
		// For workbookId "ABC123" this gives "<streamingAssets>/cuadernos//ABC123/ABC123.plist",
		// with two slashes after cuadernos because both the base and this line add one.
		fullPath = fullPath + "/" + workbookId +  "/" + workbookId + ".plist";
		return fullPath;
	}

	public static int getWorkBookVersion(string rutaCompletaPlist)
	{
		PList plist = new PList(rutaCompletaPlist);
		Debug.Log("*************** Nuevo parseador: " + plist["version"].ToString());
		
		// Unboxing cast: it throws InvalidCastException unless the stored value is a boxed int.
		int iWorkbookVersion = (int) plist["version"];

        return iWorkbookVersion;
	}

	static public string HDfilename(string FileName)
	{
		// OBTENGO LA LONGITUD DEL STRING
		int len = FileName.Length;

		// OBTENGO LA EXTENSION DEL FICHERO
		string fileExtension = FileName.Substring(len - 4, 4);
		
		// OBTENGO EL SUBSTRING QUE CONTINE EL FICHERO EXCEPTO LA EXTENSION
		string subString = FileName.Substring(0, len - 4);
		
		// TERMINACION QUE INDICA QUE EL FICHERO APUNTA A UNA IMAGEN HD
		string tail = "@2x";
		
		// DEFINIMOS EL NUEVO NOMBRE CUANDO SE CONTIONA QUE EL NOMBRE ES DE UNA IMAGEN HD 
		// K COMPLETO + ESPECIFICAMOS QUE ES UN FICHERO HD
		return subString + tail + fileExtension;
	}

	/// <summary>
	/// Coroutine: it must be run with StartCoroutine for the download and playback to happen. A
	/// null audioPath throws on Equals.
	/// </summary>
	public static IEnumerator LoadAudioFromPath(string audioPath, AudioSource audio)
	{
		if(audioPath.Equals(string.Empty))
		{
			yield break;
		}
		
		// Only ".mp3" and ".MP3" are rewritten, so "a.mp3" loads "a.ogg", while a mixed-case
		// ".Mp3" is kept as is.
		audioPath = audioPath.Replace(".mp3", ".ogg");
		audioPath = audioPath.Replace(".MP3", ".ogg");

		WWW audioF = new WWW(audioPath);
		// Suspends the coroutine until the WWW request has finished.
		yield return audioF;

		// audio OGG
		AudioType TipoAudio = AudioType.OGGVORBIS;		

		// The two false arguments request a 2D clip that is not streamed, decoded as OGG Vorbis
		// whatever the original extension was.
		AudioClip soundToPlay = audioF.GetAudioClip(false,false, TipoAudio);
		
		if (soundToPlay.isReadyToPlay)
		{
			// Stops the current clip first so the new clip replaces it instead of being ignored
			// while the source plays.
			if (audio.isPlaying)
			{
				audio.Stop();
			}
			
			Debug.Log(">>>>>> Cargando audio: " + audioPath);
			audio.clip = soundToPlay;
			audio.Play();
		}
		else
		{
			Debug.Log(">>>>>> Socorro!!! I can't play the audio.");
		}
		audioF.Dispose();
		
		// Yields one more frame before the coroutine ends.
		yield return 0;
	}

	
	/// <summary>
	/// Has no side effect and always reports success.
	/// </summary>
	public static bool SetAppDefaultLanguaje()
	{
		return true;
	}
	/// <summary>
	/// Returns the literal "ES" on every call.
	/// </summary>
	public static string GetAppDefaultLanguaje()
	{
		return "ES";
	}

    /// <summary>
    /// Returns null when either file is missing, so callers must check the result.
    /// </summary>
    public static tk2dSpriteCollectionData getAtlasFromPersistentPath(string name)
    {
        Debug.Log("name: " + name);
        string name_png;
		string name_data;
		tk2dSpriteCollectionSize sizeCoefficient;

		if(tk2dSystem.CurrentPlatform.Equals("2x"))
		{
        	name_png = Application.streamingAssetsPath + "/Resources/" + GameState.Instance.ActiveUserAge + "anos/eje" + GameState.Instance.ActiveUserUnit + name + "@2x.png";
 	       	name_data = Application.streamingAssetsPath + "/Resources/" + GameState.Instance.ActiveUserAge + "anos/eje" + GameState.Instance.ActiveUserUnit + name + "@2x.bytes";
			// The 2x files are read at two pixels per meter, matching their doubled resolution.
			sizeCoefficient = tk2dSpriteCollectionSize.PixelsPerMeter (2.0f);
		}
		else
		{
        	name_png = Application.streamingAssetsPath + "/Resources/" + GameState.Instance.ActiveUserAge + "anos/eje" + GameState.Instance.ActiveUserUnit + name + ".png";
 	       	name_data = Application.streamingAssetsPath + "/Resources/" + GameState.Instance.ActiveUserAge + "anos/eje" + GameState.Instance.ActiveUserUnit + name + ".bytes";
			sizeCoefficient = tk2dSpriteCollectionSize.PixelsPerMeter (1.0f);
		}

        if (!File.Exists(name_png) || !File.Exists(name_data))
        {
            Debug.Log("Texture File or Data file for atlas " + name_png + " not found.");
            return null;
        }
        else
        {
            byte[] atlasBytes = System.IO.File.ReadAllBytes(name_png);

			Texture2D texture;
			if(tk2dSystem.CurrentPlatform.Equals("2x"))
			{
            	// The 1x1 size is only a placeholder; LoadImage below resizes the texture to the
            	// decoded image.
            	texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
			}
			else
			{
 	           	texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
			}
                
                
            texture.filterMode = FilterMode.Bilinear;
            texture.LoadImage(atlasBytes);

            string tex_data = System.IO.File.ReadAllText(name_data);
            // Parses the .bytes text as TexturePacker data and binds its frames to the loaded
            // texture at the chosen scale.
            tk2dSpriteCollectionData atlasData = tk2dSpriteCollectionData.CreateFromTexturePacker(sizeCoefficient, tex_data, texture);

            return atlasData;
        }
    }

    public static string stringWithoutExtension(string strInput)
    {
        // Cuts at the last dot only: "a.b.png" gives "a.b". A dot at index 0, as in ".hidden", or
        // no dot leaves the input unchanged.
        int indice = strInput.LastIndexOf(".");
        if (indice > 0)
        {
            return strInput.Substring(0, indice);
        }
        else
        {
            return strInput;
        }
    }

    public static float getDesignResolutionHeight()
    {
        // Returns the top edge of the camera's screen extents in world units, not the difference
        // between yMax and yMin.
        return tk2dCamera.Instance.ScreenExtents.yMax;
    }

    public static float getDesignResolutionWidth()
    {
        // Returns the right edge of the extents, the counterpart of getDesignResolutionHeight.
        return tk2dCamera.Instance.ScreenExtents.xMax;
    }

    /// <summary>
    /// Callers must yield on this coroutine or start it; calling it alone only creates the
    /// enumerator and does not wait.
    /// </summary>
    public static IEnumerator waitForDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
    }

    /// <summary>
    /// PlayerPrefs key names. Changing one of these values makes saved data under the old key
    /// unreadable.
    /// </summary>
    public const string	kKeyFirstRun		= "firstRunDone";
    public const string kKeyRegaloShowing	= "regaloShowing";
    public const string kKeyRegaloAlreadyShowed = "regaloAlreadyShowed";
    public const string	kKeyShowInstructions	= "showInstructions";
    public static bool showInstructions()
    {
        // A missing key counts as "show", so the instructions appear on first run. Any stored
        // value other than 1, such as 0, hides them.
        if (!PlayerPrefs.HasKey(kKeyShowInstructions) || PlayerPrefs.GetInt(kKeyShowInstructions)==1)
        {
            return true;
        }
        return false;
    }
    public static void setInstructionsShowingState(int state)
    {
        PlayerPrefs.SetInt(kKeyShowInstructions, state);
        // Saving at once keeps the state even if the app closes before PlayerPrefs would otherwise
        // write.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Card type identifiers. Some values differ from the constant names ("Difference", "Count"),
    /// so data must match the values.
    /// </summary>
    public const string kCardTypeSeleccionArrastre  = "SeleccionArrastre";
    public const string kCardTypeMemory  			= "Memory";
    public const string kCardTypeSopaCrucigrama  	= "SopaCrucigrama";
    public const string kCardTypeDiferencias  		= "Difference";
    public const string kCardTypePintar  			= "Pintar";
    public const string kCardTypePuzzle  			= "Puzzle";
    public const string kCardTypeArrastreContar  	= "Count";

    public const int kNumMaxStars = 3;
		
	public const int kNumPlayers = 6;

	#region base utils
	public static string UppercaseFirst(string s)
	{
    	if (string.IsNullOrEmpty(s))
    	{
        	return string.Empty;
    	}
    	// Only the first character changes: "hola" gives "Hola", and the rest keeps its case.
    	return char.ToUpper(s[0]) + s.Substring(1);
	}
	
	// Esta función lee el LocalizedMessages.plist mapeando y devolviendo el texto que correspondería al idioma del usuario actual
	public static string getLocalizedMessage(string keyBuscada)
	{
		string dataPath = Application.streamingAssetsPath;
		// FileInfo is only used to take the bare file name, which is then joined to the streaming
		// assets path.
		FileInfo Fichero = new FileInfo(kLocalizedMessagesFile);
		string plistPath = dataPath + "/" + Fichero.Name;
		// The plist is read again from disk on every call; nothing is cached.
		PList plist = new PList (plistPath);
		
		// Expects "Messages" to be a list of dictionaries, each holding "key" and one entry per
		// language code.
		List<object> Messages = (List<object>)plist["Messages"];
		for(int i = 0; i < Messages.Count; i++)
		{
			Dictionary<object, object> dic = (Dictionary<object, object>) Messages[i];
			
			// Entries without a "key" are skipped.
			if (dic.ContainsKey("key"))
			{
				string CLAU = (string) dic["key"];
				
				// The first entry with a matching key decides the result; later entries with the
				// same key are never reached.
				if (CLAU.Equals(keyBuscada))
				{
					// The active user's language code selects the text. A missing translation
					// returns an empty string without checking other entries.
					if (dic.ContainsKey(GameState.Instance.ActiveUserLanguaje))
					{
						return (string) dic[GameState.Instance.ActiveUserLanguaje];						
					}
					else
					{
						Debug.Log("ATENCION!!! Esto es un error: No existe el mensaje con key " + keyBuscada + " localizado al idioma actual.");
						return string.Empty;
					}
				}
			}
			
		}
		
		// An unknown key also gives an empty string, so callers cannot tell a missing key from a
		// missing translation by the return value.
		Debug.Log("ATENCION!!! Esto es un error: No existe el mensaje con key '" + keyBuscada + "'");
		return string.Empty;		
	}
	#endregion	
}
