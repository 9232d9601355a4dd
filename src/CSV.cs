/*
 * Parses comma-separated text into rows of string cells and offers typed lookups by row and
 * column, a named column being found in the first, header row. loadData must run before any
 * getter; the getters return an empty string or 0 when the row, column or cell is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CSV : TextLoader
{
	public List<string[]> m_ArrayData;
	/// <summary>
	/// Number of data rows, that is all rows minus the header row; set by loadData.
	/// </summary>
	public int length;
	public CSV ()
	{
		m_ArrayData = new List<string[]> ();
	}

	/// <summary>
	/// Scans the header row from column 1, so column 0 can never be found by name; returns -1 when
	/// no header cell equals name. At least one row must be loaded, since m_ArrayData[0] is read
	/// first.
	/// </summary>
	public int getcol (string name)
	{
		int index = -1;
		if (m_ArrayData [0] != null) {
			for (int i = 1; i < m_ArrayData [0].Length; i++) {
				if (m_ArrayData [0] [i] == name) {
					index = i;
					break;
				}
			}
		}
		return index;


	}

    public int getCount()
    {
        return m_ArrayData.Count;
    }

    public string getString(int row , string name)
    {
        int col = getcol(name);
        if (col == -1)
        {
            return string.Empty;
        }
        if (row >= m_ArrayData.Count)
        {
            return string.Empty;
        }
        if (col >= m_ArrayData[row].Length)
        {
            return string.Empty;

        }
        return m_ArrayData[row][col];
    }

    public string getString(int row, int col)
    {
        if (row >= m_ArrayData.Count)
        {
            return string.Empty;
        }
        if (col >= m_ArrayData[row].Length)
        {
            return string.Empty;

        }

        return m_ArrayData[row][col];
    }

    /// <summary>
    /// With the default name the value comes from column 1, the first column getcol can find. An
    /// empty cell gives 0; any other non-integer text makes int.Parse throw.
    /// </summary>
    public int getInt(int row, string name = "NULL")
    {
        int col = 1;
        if (name != "NULL")
        {
            col = getcol(name);
        }
        else
        {
            col = 1;
        }
        if (col == -1)
        {
            return 0;
        }
        if (row >= m_ArrayData.Count)
        {
            return 0;
        }
        if (col >= m_ArrayData[row].Length)
        {
            return 0;

        }
        if (m_ArrayData[row][col].Length <= 0)
        {
            return 0;
        }
        return int.Parse(m_ArrayData[row][col]);
    }

    public float getFloat(int row, string name)
    {
        int col = getcol(name);
        if (col == -1)
        {
            return 0;
        }
        if (row >= m_ArrayData.Count)
        {
            return 0;
        }
        if (col >= m_ArrayData[row].Length)
        {
            return 0;

        }
        if (m_ArrayData[row][col].Length <= 0)
        {
            return 0;
        }
        // Invariant culture makes a cell such as 0.99 parse as 0.99 even on devices whose locale
        // uses a decimal comma.
        double result = double.Parse(m_ArrayData[row][col], System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture);
        return (float)result;
    }

    public int getInt(int row, int col)
    {
        if (row >= m_ArrayData.Count)
        {
            return 0;
        }
        if (col >= m_ArrayData[row].Length)
        {
            return 0;

        }
        if (m_ArrayData[row][col].Length <= 0)
        {
            return 0;
        }
        return int.Parse(m_ArrayData[row][col]);
    }

    public bool loadDataPublic(byte[] data)
    {
        return loadData(data);
    }

    protected override bool loadData(byte[] data)
    {
        if (!base.loadData(data))
        {
            return false;
        }
        m_ArrayData.Clear();
        StringReader reader = new StringReader(this.data);
        string lineStr;
        while ((lineStr = reader.ReadLine()) != null)
        {
            // A plain Split(',') with no quote handling: a cell holding a comma becomes two cells.
            // A blank line becomes a one-cell row and still counts in length.
            m_ArrayData.Add(lineStr.Split(','));
        }
        length = m_ArrayData.Count - 1;
        reader.Close();
        return true;

    }

}
