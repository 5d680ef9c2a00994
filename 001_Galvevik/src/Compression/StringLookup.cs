namespace Compression
{
    /// <summary>
    /// Stand-in for the hidden string table of the type-name nodes, which is not in the project:
    /// GetString gives a placeholder naming the key it was asked for ("#57775"), so the same key
    /// always gives the same text. The text argument is not decoded.
    /// </summary>
    internal static class StringLookup
    {
        internal static string GetString(string text, int key)
        {
            return "#" + key;
        }
    }
}
