/*
 * Defines three app modes; DebugMode is 0 and is therefore the default value.
 */
namespace Ixberex
{
    public enum APP_MODE
    {
        DebugMode,
        TestMode,
        ReleaseMode,
    }
}
