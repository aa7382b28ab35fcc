/*
 * Wraps a single int; the two implicit conversions let it be assigned from and used as a plain int
 * without casts.
 */
namespace Ixberex
{
    /// <summary>
    /// 表格里的 int 字段类型：一个普通的 int 包装，两向隐式转换。
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public static implicit operator EInt(int value)
        {
            EInt result;
            result.m_Value = value;
            return result;
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }

        /// <summary>
        /// Prints exactly as the wrapped int would.
        /// </summary>
        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
