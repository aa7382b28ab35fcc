/*
 * Declares a read-only integer count for implementers to expose.
 */
namespace Ixberex
{
    public interface CountObserverAble
    {
        int currentCount { get; }
    }
}
