/// <summary>
/// Console logging with a fixed prefix and a choice of log level.
/// </summary>
public class GarbenorDebug
{
	
	#region enum
	public enum kLogTypeLog
	{
		LOG 	 = 0,
		LOGERROR = 1,
		LOGWARNING=2
	}
	#endregion
	

    #region LOG
    /// <summary>
    /// Write a message in the console (DEBUG MODE)
    /// </summary>
    /// <param name="message">Message to write in the console</param>
    public static void Log(string message)
    {
        UnityEngine.Debug.Log("Garbenor->  " + message);
    }

    /// <summary>
    /// Write a message in the console (DEBUG MODE)
    /// </summary>
    /// <param name="message">Message to write in the console</param>
    public static void Log(kLogTypeLog type,string message)
    {

    	// Each type goes to the matching Unity log call; there is no other value to handle.
    	if(type == kLogTypeLog.LOG)
        	UnityEngine.Debug.Log("Garbenor->  " + message);
		if(type == kLogTypeLog.LOGERROR)
			UnityEngine.Debug.LogError("Garbenor->  " + message);
		if(type == kLogTypeLog.LOGWARNING)
			UnityEngine.Debug.LogWarning("Garbenor->  " + message);

    }
    #endregion
}
