namespace SydaTia.Game
{
    /// <summary>
    /// One item of a GamingPanel list: its item_scratch id and that row's ItemShowStyle.
    /// </summary>
    public class ItemCotentInfo
    {
        public int ItemId;
        public byte m_byteShowStyle;
    }
}
