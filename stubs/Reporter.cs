// Stand-in for Reporter, the in-game log viewer: OnGUIDraw prints the log lines kept since its last draw.
using UnityEngine;

public class Reporter : MonoBehaviour
{
	int shown = -1;

	public void OnGUIDraw()
	{
		if (shown < 0) shown = Engine.Logs.Count - 1;
		for (; shown < Engine.Logs.Count; shown++) if (shown >= 0) Engine.Print("reporter", Engine.Logs[shown]);
	}
}
