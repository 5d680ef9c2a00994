using static Compression.XmlSettingsReader;

namespace Galvevik
{
    internal static class FileType
    {
        /// <summary>
        /// The settings file version this program imports.
        /// </summary>
        internal static string FileVersion = LookupString(8902);
    }
}
