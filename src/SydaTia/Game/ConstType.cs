/*
 * Defines an int enum whose only member, MAX, has the value 0.
 */
namespace SydaTia.Game
{
    public enum ConstType : int
    {
        MAX
    }
}
