/// <summary>
/// Stands in for the hidden-string look-up whose table is not in the project: it decodes nothing
/// and returns a placeholder naming the id asked for ("#29153").
/// </summary>
internal static class HiddenStrings
{
    public static string Lookup(int id)
    {
        return "#" + id;
    }
}
