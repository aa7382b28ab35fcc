/*
 * Defines ad lifecycle states; NONE is 0, so an unset field reads as NONE.
 */
namespace Ixberex
{
    public enum AdState
    {
        NONE,
        Loading,
        Loaded,
        Showing,
        Failed
    }
}
