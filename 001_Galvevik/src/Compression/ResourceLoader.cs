namespace Compression
{
	/// <summary>
	/// Stand-in for the program's hidden string table, which is not in the project: each look-up
	/// gives a placeholder naming the id it was asked for ("_14776"), so the same id always gives
	/// the same text. The placeholder is a valid identifier because the program uses these texts
	/// as element names too (the menu tiles are named by the page keys ChangeLanguagePage
	/// switches on, and MaTile registers "flash" + name). It starts with "_" rather than a letter
	/// because one text is also used as a number format (Window1.ParameterExport's StoreParameters), where a
	/// letter followed by digits is taken as a standard format and throws.
	/// </summary>
	internal static class ResourceLoader
	{
		internal static string LookupString(int id)
		{
			return "_" + id;
		}
	}
}
