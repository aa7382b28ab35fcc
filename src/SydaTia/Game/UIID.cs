/*
 * Defines panel identifiers numbered implicitly from 0 in declaration order, so LogoPanel is 0 and
 * each later member is one more than the one before it.
 */
namespace SydaTia.Game
{
    public enum UIID
    {
        LogoPanel,

        HomePanel,

        GearUpgradePanel,

        BonusPanel,

        /// <summary>
        /// This value is separate from EngineUI.RatePanel: here RatePanel is 4, while EngineUI
        /// counts up from 100000 and gives its RatePanel 100011, so the two enums never share
        /// numbers.
        /// </summary>
        RatePanel,

        BackPanel,

        GiftPanel,

        WorldUIPanel,

        TurntablePanel,
        FreeLevelUpPanel,
        PromotePanel,

        ScratchPanel,

        TempGuidePanel,

        GuideSpineHandPanel,

        UIClipPanel,

        GuideWordsPanel,

        LoadingPanel,

        GamingPanel,

        LeftPanel,

        FreeTokensPanel,

        RedeemCashPanel,

        RedeemRewardPanel,

        RedeemRewardDetialPanel,
        SpinTicketPanel,

        GetTicketPanel,

        WaittingPanel,

        CommonPopPanel,

        RankPanel,

        RulePanel,

        BottomInfoPanel,

        SignPanel,

        LottoPickPanel,

        LottoNumberPanel,

        WheelPanel,

        BuyTicketPanel,

        AccountPanel,

        RecordPanel,

        SigninPanel,

        GameSettingPanel,

        InvitePanel,

        CatchGoldPanel,

        CatchGoldPopPanel,

        FlopGamePanel,

        FlopStartPopPanel,

        FlopVideoPopPanel,

        FakeHomePanel,

        DiamondBoxPanel,

        TaskPanel,

        PrivacyPanel,

        /// <summary>
        /// Adding new members after this one keeps every existing value; inserting one earlier
        /// shifts all the values that follow it.
        /// </summary>
        BetterLuckNextTimesPanel
    }
}
