namespace Ixberex
{
    /// <summary>
    /// Engine的ID列表
    /// </summary>
    public enum EngineUI
    {
        /// <summary>
        /// 资源管理器 & 提供网络协程
        /// </summary>
        Engine = 100000,

        /// <summary>
        /// Values follow on from 100000, so FloatMessagePanel is 100001.
        /// </summary>
        FloatMessagePanel,

        /// <summary>
        /// 轻量级Message
        /// </summary>
        LightMessagePanel,

        /// <summary>
        /// 轻量级MessageBox
        /// </summary>
        MsgBoxPanel,

        /// <summary>
        /// UI切换动画
        /// </summary>
        TransitionPanel,

        /// <summary>
        /// 高光/隐藏Mask
        /// </summary>
        HighlightMaskPanel,

        /// <summary>
        /// 进度提示手指
        /// </summary>
        GuideHandPanel,

        /// <summary>
        /// 进度提示文本
        /// </summary>
        GuidePanel,

        /// <summary>
        /// Mask
        /// </summary>
        MaskPanel,

        /// <summary>
        /// Takes 100009 from its position in the list.
        /// </summary>
        ColorFadeTransition,

        /// <summary>
        /// 退出面板
        /// </summary>
        ExitPanel,
        /// <summary>
        /// Value 100011. The Android and editor rate handlers open this panel.
        /// </summary>
        RatePanel
    }

}
