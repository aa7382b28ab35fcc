/*
 * Holds one record as a value type, pairing a FromType source with a double cash amount and an int
 * token amount.
 */
namespace SydaTia.Game
{
    public struct StatementInfo
    {
        public int id;

        public string time;

        public FromType type;

        public double cash;

        public int token;
    }
}
