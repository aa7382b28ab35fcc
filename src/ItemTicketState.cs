/// <summary>
/// Defines four ticket states valued 1 to 4; zero has no name.
/// </summary>
public enum ItemTicketState
{
    Normal = 1,

    CountDown = 2,

    LeftDayRevealNow = 3,

    GetMoreTickets = 4
}
