using System.Collections.Generic;
using System.Text;

/// <summary>
/// A sheet as a sheet export writes it in CSV: the first column keys the rows, the first row
/// names the columns.
/// </summary>
public class CSVReader
{
    private List<List<string>> rows = new List<List<string>>();

    public static CSVReader New(string text)
    {
        CSVReader reader = new CSVReader();
        List<string> row = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"')
                    cell.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"')
                    cell.Append(text[++i]);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                row.Add(cell.ToString());
                cell.Clear();
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    i++;
                row.Add(cell.ToString());
                cell.Clear();
                reader.rows.Add(row);
                row = new List<string>();
            }
            else
                cell.Append(c);
        }
        if (cell.Length > 0 || row.Count > 0)
        {
            row.Add(cell.ToString());
            reader.rows.Add(row);
        }
        return reader;
    }

    /// <summary>
    /// The cell of the row keyed rowKey in the column named column; defaultValue when either is
    /// missing, and when the cell is empty if emptyIsDefault.
    /// </summary>
    public string SafeParse(string rowKey, string column, string defaultValue, bool emptyIsDefault)
    {
        if (rows.Count == 0)
            return defaultValue;
        int columnIndex = rows[0].IndexOf(column);
        if (columnIndex < 0)
            return defaultValue;
        foreach (List<string> row in rows)
        {
            if (row.Count == 0 || row[0] != rowKey)
                continue;
            if (columnIndex >= row.Count || (emptyIsDefault && row[columnIndex] == ""))
                return defaultValue;
            return row[columnIndex];
        }
        return defaultValue;
    }
}
