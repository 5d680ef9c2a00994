using Galvevik.Helpers;

namespace Compression
{
  /// <summary>
  /// The settings-file reader of Window1.Import (OpenXmlDoc, over the settings store) and a stand-in for
  /// its hidden-string look-up LookupString, whose table is not in the project.
  /// </summary>
  internal static class XmlSettingsReader
  {
    /// <summary>
    /// Reads key from section of the settings file at path, or defaultValue when it is not there;
    /// the file format is the settings store's (MiscModule.ReadXMLFile).
    /// </summary>
    internal static string OpenXmlDoc(string path, string key, string defaultValue, string section)
    {
      return MiscModule.ReadXMLFile(path, key, defaultValue, section);
    }

    /// <summary>
    /// Stand-in for the hidden-string look-up, whose table is not in the project: the placeholder
    /// of the program's string table (ResourceLoader) naming the id asked for, e.g. "_8902".
    /// </summary>
    internal static string LookupString(int id)
    {
      return ResourceLoader.LookupString(id);
    }
  }
}
