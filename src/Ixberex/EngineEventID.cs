namespace Ixberex
{
    /// <summary>
    /// 引擎事件。Starts at 200000 so the keys never meet the game's EventID in the EventSystem.
    /// Sent by Timer, which always exists once anything has posted a timer.
    /// </summary>
    public enum EngineEventID
    {
        /// <summary>
        /// param[0] is the bool pause flag of OnApplicationPause.
        /// </summary>
        OnApplicationPauseChange = 200000,
        /// <summary>
        /// Sent from OnApplicationQuit, no param.
        /// </summary>
        OnApplicationQuit,
    }
}
