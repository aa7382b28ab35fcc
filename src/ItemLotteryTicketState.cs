/// <summary>
/// Defines three lottery ticket states valued 1 to 3; an unset field holds an unnamed 0.
/// </summary>
public enum ItemLotteryTicketState
{
    Normal = 1,

    LottoResultIn = 2,

    RevealNow = 3
}
