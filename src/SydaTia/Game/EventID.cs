/*
 * Defines the game's event identifiers, numbered implicitly from 0 in declaration order, and a
 * separate four-member FromType enum.
 */
namespace SydaTia.Game
{
    public enum EventID
    {
        OnLanguageTableSwitchFinish,
        OnGoldCountUpdate,
        OnPlayerLevelUp,
        OnItemLevelUp,
        OnGearCountUpdate,
        /// <summary>
        /// Each value comes from its position in the list, so inserting or reordering members
        /// shifts every later id, and any stored raw number would then point to a different event.
        /// </summary>
        PasueGame,
        ResumeGame,
        OnOpenGearUpgradePanel,
        OnCloseGearUpgradePanel,
        OnCameraSizeUpdate,
        OnCancleGearUpgrade,
        OnActiveNewPipe,

        OnSkinIndexChange,

        OnOverADShow,
        OnOverProductionSpeedChange,
        OnTurntableStart,
        OnCashsAdd,
        OnTokensAdd,
        MoneyNotEnough,
        OnTaskAdd,
        OnCanScratch,

        OnHandleItemLotteryTicket,
        OnHandleItemAdBigEvent,
        OnLoginGuest,
        OnNoTokens,

        OnIsOpenRulePanel,

        OnScratchSumChange,

        OnFreeChriGameCountChange,

        OnCenterItemChange,

        OnFakeButtonClick,

        OnCollectDiamondSuccess,

        OnDiamondBoxPanelClose,
        OnDailyTaskStateChanged,
        OnAchieveTaskStateChanged,
        OnUpgradeItem,
        OnWatchAD
    }

    /// <summary>
    /// StatementInfo.type uses this enum; Scratch is 0, so it is the default there.
    /// </summary>
    public enum FromType
    {
        Scratch,
        Roulette,
        Invite,
        Surprise
    }
}
