/// <summary>
/// Defines byte-backed display styles numbered 1 to 14; ItemShowStyleMaxSum equals ItemFlopCard's
/// 14, so it matches the highest style and is not a separate value.
/// </summary>
public enum ItemShowStyle : byte
{
    ItemBannerBig = 1,
    ItemBannerSmall = 2,
    ItemFreeToken = 3,
    ItemTicketOne = 4,
    ItemTicketTwo = 5,
    ItemLotteryTicket = 6,
    ItemEveryDay = 7,
    ItemGrandTotal = 8,
    ItemSpread = 9,
    ItemLuckySpin = 10,
    ItemAdBig = 11,  //大的广告倒计时的
    ItemAdShowCD = 12,
    ItemCommon = 13, //比如说金币雨
    ItemFlopCard = 14, //翻牌
    ItemShowStyleMaxSum = 14
}
