using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace Compression
{
	/// <summary>
	/// Reads and writes settings through the Win32 profile functions. A null filePath uses the
	/// fixed default path.
	/// WriteValue alone writes through the settings store (MiscModule.CreateXMLFile), in the same
	/// INI format, so the window layout Window1.Handlers saves with it goes to the settings file the
	/// rest of the program keeps through that store.
	/// </summary>
	internal static class IniFile
	{
		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode)]
		private static extern long WritePrivateProfileString(string Section, string Key, string Value, string filePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
		private static extern int GetPrivateProfileString(string Section, string Key, string Default, StringBuilder RetVal, int Size, string filePath);

		internal static string ReadValue(string section, string key, string Default, string filePath = null)
		{
			// Values longer than 254 characters come back truncated. A missing key returns
			// Default.
			StringBuilder stringBuilder = new StringBuilder(255);
			GetPrivateProfileString(section, key, Default, stringBuilder, 255, filePath ?? "C:\\ProgramData\\ContosoLab\\Product.ini");
			return stringBuilder.ToString();
		}

		internal static void WriteValue(string section, string key, string value, string filePath = null)
		{
			try
			{
				Galvevik.Helpers.MiscModule.CreateXMLFile(filePath ?? "C:\\ProgramData\\ContosoLab\\Product.ini", key, value, section);
			}
			catch (Exception e)
			{
				// Errors are shown in a message box and not rethrown.
				MessageBox.Show(e.Message);
			}
		}

		internal static void WriteKey(string section, string key, string filePath = null)
		{
			// A null value removes the key.
			WritePrivateProfileString(section, key, null, filePath ?? "C:\\ProgramData\\ContosoLab\\Product.ini");
		}

		internal static void DeleteSection(string section, string filePath = null)
		{
			// A null key removes the whole section.
			WritePrivateProfileString(section, null, null, filePath ?? "C:\\ProgramData\\ContosoLab\\Product.ini");
		}

		internal static bool KeyExists(string section, string key, string filePath = null)
		{
			StringBuilder stringBuilder = new StringBuilder(255);
			string path = filePath ?? "C:\\ProgramData\\ContosoLab\\Product.ini";
			// A missing file reports false without calling the profile function. A key whose value
			// is empty also reports false.
			if (File.Exists(path))
			{
				GetPrivateProfileString(section, key, "", stringBuilder, 255, path);
			}
			return stringBuilder.ToString() != "";
		}
	}
}
