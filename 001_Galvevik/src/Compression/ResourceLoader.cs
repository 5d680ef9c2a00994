namespace Compression
{
	/// <summary>
	/// Stand-in for the program's hidden string table, which is not in the project: each look-up
	/// gives a placeholder naming the id it was asked for ("#14776"), so the same id always gives
	/// the same text.
	/// </summary>
	internal static class ResourceLoader
	{
		internal static string LookupString(int id)
		{
			return "#" + id;
		}
	}
}
