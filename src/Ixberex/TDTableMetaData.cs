using System;
using System.IO;

namespace Ixberex
{
    /// <summary>
    /// 一张表的加载信息：表名和解析函数。Load reads Data/Table/&lt;tableName&gt;.txt beside the program
    /// and hands its bytes to the table's Parse.
    /// </summary>
    public class TDTableMetaData
    {
        public string tableName;
        private DTableOnParse m_OnParse;

        public TDTableMetaData(DTableOnParse onParse, string tableName)
        {
            m_OnParse = onParse;
            this.tableName = tableName;
        }

        /// <summary>
        /// A missing file is logged as a warning and parsed as empty, so the table has no rows.
        /// </summary>
        public void Load()
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Data", "Table", tableName + ".txt");
            byte[] fileData;
            if (File.Exists(path))
            {
                fileData = File.ReadAllBytes(path);
            }
            else
            {
                Log.w("Table file not found: " + path);
                fileData = new byte[0];
            }
            m_OnParse(fileData);
        }
    }
}
