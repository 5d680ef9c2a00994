namespace Compression
{
	/// <summary>
	/// Stand-in for the program's hidden table of constants, which is not in the project: each
	/// look-up gives the id it was asked for as the number.
	/// </summary>
	internal static class EmbeddedTables
	{
		internal static int GetInt(int id)
		{
			return id;
		}

		internal static double GetDouble(int id)
		{
			return id;
		}

		internal static float GetFloat(int id)
		{
			return id;
		}
	}
}
