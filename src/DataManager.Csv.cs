/*
 * Reads a comma-separated table whose first line names the fields. Blank lines are skipped, and
 * each row maps field names to values under the key in its first column. A repeated key replaces
 * the earlier row, and a row shorter than the header just lacks the missing fields.
 */
using System.Collections.Generic;
using System.IO;

public partial class DataManager
{
    // 读取 csv 表：第一行为字段名，第一列为键
    public static Dictionary<string, Dictionary<string, string>> LoadData(string path, string name)
    {
        Dictionary<string, Dictionary<string, string>> data = new Dictionary<string, Dictionary<string, string>>();
        string[] lines = File.ReadAllLines(path + name + ".csv");
        string[] fields = lines[0].Trim().Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim() == "")
            {
                continue;
            }
            string[] values = lines[i].Trim().Split(',');
            Dictionary<string, string> item = new Dictionary<string, string>();
            for (int j = 0; j < fields.Length && j < values.Length; j++)
            {
                item[fields[j]] = values[j];
            }
            data[values[0]] = item;
        }
        return data;
    }
}
