using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// UI根节点: 根Canvas(同一GameObject上带CanvasScaler)和渲染UI的相机.
    /// </summary>
    public class UIRoot
    {
        /// <summary>
        /// 根Canvas, 所有面板挂在它下面.
        /// </summary>
        public Canvas rootCanvas;

        /// <summary>
        /// UI相机, 每个面板Canvas的worldCamera.
        /// </summary>
        public Camera uiCamera;
    }
}
