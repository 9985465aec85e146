// Stand-in for the iTween animation package: the camera fade is recorded, not drawn.
public class iTween
{
    public static bool cameraFadeAdded;
    // How dark the fade is asked to be: 0 clear, 1 black.
    public static float cameraFade;

    public static void CameraFadeAdd() => cameraFadeAdded = true;

    // Fades only once the fade was added, as the package needs its fade object first.
    public static void CameraFadeTo(float amount, float time)
    {
        if (cameraFadeAdded)
            cameraFade = amount;
    }
}
