namespace Ixberex
{
    /// <summary>
    /// 简单列表: the same cells and renderer as IUListView.
    /// </summary>
    public class USimpleListView : IUListView
    {
    }
}
