/*
 * Declares a delegate type for a callback that receives a byte array and returns nothing.
 */
namespace Ixberex
{
    public delegate void DTableOnParse(byte[] data);
}
