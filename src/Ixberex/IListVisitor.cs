/*
 * Declares a generic contract with one method that receives a value of type T.
 */
namespace Ixberex
{
    public interface IListVisitor<T>
    {
        void Visit(T data);
    }
}
