/*
 * Asks Kamcord to capture a frame just before the attached camera renders.
 */
using UnityEngine;


public class CaptureFrame : MonoBehaviour
{
    void OnPreRender()
    {
        Kamcord.CaptureFrame();
    }
}
