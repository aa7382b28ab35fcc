/// <summary>
/// Defines two panel states valued 1 and 2; an unset field holds an unnamed 0.
/// </summary>
public enum TicketPanelState
{
    Congratulation = 1,

    TicketEntered = 2
}
