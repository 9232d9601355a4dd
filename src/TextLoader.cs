/*
 * Decodes the given bytes as UTF-8 into data, and returns false for null or empty input.
 */
using System.Text;

public class TextLoader
{
    protected string data;

    protected virtual bool loadData(byte[] data)
    {
        if (data == null || data.Length == 0)
        {
            return false;
        }
        this.data = Encoding.UTF8.GetString(data);
        return true;
    }
}
