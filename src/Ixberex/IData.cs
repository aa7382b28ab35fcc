namespace Ixberex
{
    /// <summary>
    /// 定义一个数值对象，方便泛型处理
    /// </summary>
    public interface IData
    {
        /// <summary>
        /// Get-only, so generic code can read Value but never assign it through this interface.
        /// </summary>
        int Value { get; }
    }
    
}
