namespace SydaTia.Game
{
    /// <summary>
    /// SelsaLia is 0, the value an unset field holds.
    /// </summary>
    public enum PrivacyType
    {
        SelsaLia,
        WebEye
    }
}
