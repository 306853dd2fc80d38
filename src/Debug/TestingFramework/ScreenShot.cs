/*
 * Captures a screenshot at twice screen resolution into the data folder on start.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{

    void Start () {
        Application.CaptureScreenshot (Application.dataPath + "/Screenshot.png", 2);
    }
}
