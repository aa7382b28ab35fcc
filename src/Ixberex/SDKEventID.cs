namespace Ixberex
{
    /// <summary>
    /// SDK 事件。Starts at 300000 so the keys never meet EventID or EngineEventID.
    /// </summary>
    public enum SDKEventID
    {
        /// <summary>
        /// param[0] is the bool login result.
        /// </summary>
        OnFBLoginEvent = 300000,
        /// <summary>
        /// param[0] is the bought TDPurchase.
        /// </summary>
        OnPurchaseSuccess,
    }
}
