/// <summary>
/// Defines byte-backed area kinds starting at 1; AreaSumMax shares the value 4 with LuckySpinArea.
/// </summary>
public enum ItemAreaType : byte
{
    ScratchArea = 1,

    SmallGameArea = 2,

    LottoArea = 3,

    LuckySpinArea = 4,

    ColSum15 = 5,

    AreaSumMax = 4
}
