namespace Galvevik
{
    internal static class MiscDefines
    {
        /// <summary>
        /// Default file name of a parameter export.
        /// </summary>
        internal const string DebugFile = "Debug.csv";
    }
}
