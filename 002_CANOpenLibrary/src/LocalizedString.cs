// Stand-in for the driver's hidden strings (their table is not in the project): each member
// returns its own name as a placeholder, so the settings XML stays well-formed and the same
// member always gives the same text (shared/DESIGN.md, "Hidden strings").
namespace CANOpenLibrary
{
    internal static class LocalizedString
    {
        internal static string SettingsRoot => nameof(SettingsRoot);
        internal static string SettingName1 => nameof(SettingName1);
        internal static string SettingName2 => nameof(SettingName2);
        internal static string SettingName3 => nameof(SettingName3);
        internal static string SettingName4 => nameof(SettingName4);
        internal static string SettingName5 => nameof(SettingName5);
        internal static string SettingName6 => nameof(SettingName6);
        internal static string SettingName7 => nameof(SettingName7);
        internal static string SettingValue1 => nameof(SettingValue1);
        internal static string SettingValue3 => nameof(SettingValue3);
        internal static string SettingValue4 => nameof(SettingValue4);
        internal static string SettingValue5 => nameof(SettingValue5);
        internal static string SettingValue6 => nameof(SettingValue6);
        internal static string SettingValue7 => nameof(SettingValue7);
        internal static string DriverName => nameof(DriverName);
        internal static string SpecialReadCommand => nameof(SpecialReadCommand);
        internal static string SpecialReadIntCommand => nameof(SpecialReadIntCommand);
        internal static string ValueSearchText => nameof(ValueSearchText);
        internal static string ValueReplaceText => nameof(ValueReplaceText);
        internal static string WriteLogPrefix => nameof(WriteLogPrefix);
        internal static string WriteLogSeparator => nameof(WriteLogSeparator);
    }
}
