namespace Ixberex
{
    /// <summary>
    /// 缓存管理器可缓存对象
    /// </summary>
    public interface ICacheAble
    {
        /// <summary>
        /// 缓存构建后调用
        /// </summary>
        void OnCacheReset();

        /// <summary>
        /// 缓存标记
        /// </summary>
        bool cacheFlag { get; set; }
    }
}
