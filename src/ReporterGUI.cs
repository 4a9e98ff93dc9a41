/*
 * Forwards each Unity OnGUI call to the Reporter on the same GameObject, looked up once in Awake.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
        #region Private properties

        Reporter reporter;

        #endregion

        #region Private methods
        void Awake()
        {
            reporter = gameObject.GetComponent<Reporter>();
        }

        void OnGUI()
        {
            reporter.OnGUIDraw();
        }

        #endregion
}
