/// <summary>
/// Defines byte-backed kinds with one member, GoldPop at 1; zero has no name.
/// </summary>
public enum ItemCommonType : byte
{
    GoldPop = 1
}
