using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// 表格读取：UTF-8 文本，Tab 分隔，第一行为字段名称，之后每行一条数据（空行跳过）。
    /// Driven row by row: MoreFieldOnRow gives the column of the next known field on the row
    /// (-1 at the row's end, after which the next call starts the next row), then one Read* reads it.
    /// A short row just ends early.
    /// </summary>
    public class DataStreamReader
    {
        private readonly string[] m_Heads;
        private readonly List<string[]> m_Rows = new List<string[]>();
        private int[] m_FieldIndex = new int[0];
        private int m_RowCursor = -1;
        private int m_ColCursor = -1;
        private bool m_IsInRow = false;

        public DataStreamReader(byte[] fileData)
        {
            string text = Encoding.UTF8.GetString(fileData);
            if (text.Length > 0 && text[0] == '\uFEFF')
            {
                text = text.Substring(1);
            }

            string[] lines = text.Split('\n');
            m_Heads = lines[0].TrimEnd('\r').Split('\t');
            for (int i = 1; i < lines.Length; ++i)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Length == 0)
                {
                    continue;
                }
                m_Rows.Add(line.Split('\t'));
            }
        }

        /// <summary>
        /// The number of data rows, the header row not counted.
        /// </summary>
        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each column, the case number its header has in headToCase, or -1 for a header not in
        /// it (such columns are skipped by MoreFieldOnRow).
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> headToCase)
        {
            m_FieldIndex = new int[m_Heads.Length];
            for (int i = 0; i < m_Heads.Length; ++i)
            {
                int caseIndex;
                m_FieldIndex[i] = headToCase.TryGetValue(m_Heads[i].Trim(), out caseIndex) ? caseIndex : -1;
            }
            return m_FieldIndex;
        }

        public int MoreFieldOnRow()
        {
            if (!m_IsInRow)
            {
                ++m_RowCursor;
                m_ColCursor = -1;
                m_IsInRow = true;
            }

            if (m_RowCursor < m_Rows.Count)
            {
                string[] row = m_Rows[m_RowCursor];
                while (++m_ColCursor < row.Length && m_ColCursor < m_FieldIndex.Length)
                {
                    if (m_FieldIndex[m_ColCursor] >= 0)
                    {
                        return m_ColCursor;
                    }
                }
            }

            m_IsInRow = false;
            return -1;
        }

        /// <summary>
        /// The current cell as written in the file.
        /// </summary>
        public string ReadString()
        {
            return m_Rows[m_RowCursor][m_ColCursor];
        }

        /// <summary>
        /// An empty cell reads as 0.
        /// </summary>
        public int ReadInt()
        {
            string value = ReadString().Trim();
            if (value.Length == 0)
            {
                return 0;
            }
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// "1" and "true" (any case) read as true; an empty cell, "0", "false" and anything else as false.
        /// </summary>
        public bool ReadBool()
        {
            string value = ReadString().Trim();
            return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
