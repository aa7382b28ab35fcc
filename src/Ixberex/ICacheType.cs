/*
 * Declares a single parameterless void method, Recycle2Cache, for implementers.
 */
namespace Ixberex
{
    public interface ICacheType
    {
        void Recycle2Cache();
    }
}
