namespace Ixberex
{
    /// <summary>
    /// BinarySearch元素接口
    /// </summary>
    public interface IBinarySearchTreeElement
    {
        /// <summary>
        /// 用于排序的数值
        /// </summary>
        float SortScore { get; }
    }
}
