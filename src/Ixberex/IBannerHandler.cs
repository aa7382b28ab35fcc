using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Banner ad接口
    /// </summary>
    public interface IBannerHandler
    {
        /// <summary>
        /// 获取BannerAd的基本信息
        /// </summary>
        /// <returns></returns>
        Vector2 GetBannerSizeInPixel();
    }
}
