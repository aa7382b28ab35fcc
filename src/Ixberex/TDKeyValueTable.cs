/*
 * Reads a two-column table with DataStreamReader. The header row is mapped to case numbers, then
 * each row's Key and Value are read and added to a dictionary the caller passes in. That
 * dictionary is never cleared here.
 */
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// 键值表（Key、Value 两列）的读取，多语言表和远程配置表共用。
    /// </summary>
    internal static class TDKeyValueTable
    {
        /// <summary>
        /// Adds the rows of fileData to store. On a repeated key the first row wins.
        /// </summary>
        public static void Parse(byte[] fileData, Dictionary<string, string> store)
        {
            DataStreamReader dataR = new DataStreamReader(fileData);

            //第一行为字段名称
            int rowCount = dataR.GetRowCount();
            Dictionary<string, int> headToCase = new Dictionary<string, int>(2);
            headToCase.Add("Key", 0);
            headToCase.Add("Value", 1);
            // filedIndex turns a column position into its case number: 0 for Key, 1 for Value. Any
            // other number falls to the default branch and that column is skipped.
            int[] filedIndex = dataR.GetFieldIndex(headToCase);

            for (int rowCursor = 0; rowCursor < rowCount; rowCursor++)
            {
                string key = null;
                // A row with no Value column keeps an empty string as its value, while a row
                // without a Key column keeps null.
                string value = string.Empty;
                int filedCursor;
                while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
                {
                    switch (filedIndex[filedCursor])
                    {
                        case 0:
                            key = dataR.ReadString();
                            break;
                        case 1:
                            value = dataR.ReadString();
                            break;
                        default:
                            break;
                    }
                }

                // Rows whose key is null or empty are skipped without any log, and an existing
                // entry in store is never overwritten.
                if (!string.IsNullOrEmpty(key) && !store.ContainsKey(key))
                {
                    store.Add(key, value);
                }
            }
        }
    }
}
