using System;
using System.Collections.Generic;
using System.IO;

namespace Galvevik.Helpers
{
    public static partial class MiscModule
    {
        /// <summary>
        /// The settings store: reads key from section of the settings file, which holds lines
        /// "[section]" and "key=value" in the format of the Windows profile functions; section and
        /// key names match whatever their case. Returns value when the file, the section or the
        /// key is missing.
        /// </summary>
        internal static string ReadXMLFile(string file, string key, string value, string section)
        {
            if (!File.Exists(file))
            {
                return value;
            }
            string[] lines = File.ReadAllLines(file);
            int index = FindKey(lines, key, section, out int sectionEnd);
            return (index < 0) ? value : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Writes key=value into section of the settings file, in place of the key's old line. A
        /// missing section is added at the end; a missing file, and its folder, are created.
        /// </summary>
        internal static void CreateXMLFile(string file, string key, string value, string section)
        {
            List<string> lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file)) : new List<string>();
            int index = FindKey(lines, key, section, out int sectionEnd);
            string line = key + "=" + value;
            if (index >= 0)
            {
                lines[index] = line;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, line);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// Returns the line of key in section, or -1. sectionEnd is the line after the section's
        /// last non-empty line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(IList<string> lines, string key, string section, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                    sectionEnd = i + 1;
                }
            }
            return -1;
        }
    }
}
