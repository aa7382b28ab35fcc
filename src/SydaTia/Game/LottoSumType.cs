/*
 * Defines an internal int enum with two kinds valued 1 and 2; zero has no name.
 */
namespace SydaTia.Game
{
    enum LottoSumType : int
    {
        WinNumType = 1,

        YourNumType = 2
    }
}
