namespace Ixberex
{
    /// <summary>
    /// A callback with no arguments and no result (the begin/end/press callbacks of IInputter).
    /// </summary>
    public delegate void Run();
}
