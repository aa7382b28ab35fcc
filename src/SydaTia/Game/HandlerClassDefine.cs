namespace SydaTia.Game
{
    /// <summary>
    /// Ids of the upgrade_item rows that the button updaters treat specially.
    /// </summary>
    public enum HandlerClassDefine
    {
        Clicker = 7,
        Gold = 20
    }
}
