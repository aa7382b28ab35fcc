/*
 * Defines four shake states; FadingIn is 0, so an unset field reads FadingIn, not Inactive.
 */
namespace EZCameraShake
{
    public enum CameraShakeState
    {
        FadingIn,
        FadingOut,
        Sustained,
        Inactive
    }
}
