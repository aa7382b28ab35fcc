/*
 * Defines three rule kinds with explicit values 0 to 2; Scratch is the default.
 */
namespace SydaTia.Game
{
    public enum RuleType
    {
        Scratch = 0,
        Wheel = 1,
        Lotto = 2
    }
}
