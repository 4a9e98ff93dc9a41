// Stand-in for FileBrowser, the photo picker: ShowBrowser keeps the callback, and the host (the player's `pick`)
// answers it with a path.
using UnityEngine;

public class FileBrowser : MonoBehaviour
{
	public delegate void FinishedCallback(string path);

	/// <summary>The picker that waits for an answer, if any.</summary>
	public static FileBrowser Open { get; private set; }
	FinishedCallback callback;

	public void ShowBrowser(string title, FinishedCallback finished)
	{
		callback = finished;
		Open = this;
		Engine.Print("picker", title);
	}

	/// <summary>Answers the picker with the chosen file.</summary>
	public void Pick(string path)
	{
		Open = null;
		FinishedCallback c = callback;
		callback = null;
		c?.Invoke(path);
	}
}
