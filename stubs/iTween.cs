// Stand-in for iTween's camera fade: it keeps the fade's amount; no screen is drawn.
using UnityEngine;

public class iTween
{
    public static float cameraFade;

    public static void CameraFadeAdd() => cameraFade = 0;
    public static void CameraFadeFrom(float amount, float time) => cameraFade = amount;

    public static void CameraFadeTo(float amount, float time)
    {
        Debug.Log($"iTween: camera fade from {cameraFade} to {amount}");
        cameraFade = amount;
    }
}
