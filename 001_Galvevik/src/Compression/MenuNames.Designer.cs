namespace Compression
{
  internal static class MenuNames
  {
    internal const string AdvCalMenu = "menuAdvCal";
    internal const string CalMenu = "menuCal";
    internal const string CanopenMenu = "menuCanopen";
    internal const string UserMenu = "menuUser";
    internal const string FactoryMenu = "menuFactory";
    internal const string FileMenu = "menuFile";
    internal const string HomeMenu = "menuHome";
    internal const string InfoMenu = "menuInfo";
    internal const string LoggingMenu = "menuLogging";
    internal const string MantrabusMenu = "menuMantrabus";
    internal const string MantracanMenu = "menuMantracan";
    internal const string ModbusMenu = "menuModbus";
    internal const string AsciiMenu = "menuAscii";
    internal const string Ds485Menu = "menuDs485";
    internal const string DataRateFiltersMenu = "menuDataRateFilters";

    internal static string MenuText01;
    internal static string MenuText02;
    internal static string MenuText03;
    internal static string MenuText04;
    internal static string MenuText05;
    internal static string MenuText06;
    internal static string MenuText07;
    internal static string MenuText08;
    internal static string MenuText09;
    internal static string MenuText10;
    internal static string MenuText11;
    internal static string MenuText12;
    internal static string MenuText13;
    internal static string MenuText14;
    internal static string MenuText15;
    internal static string MenuText16;
    internal static string MenuText17;
    internal static string MenuText18;
    internal static string MenuText19;
    internal static string MenuText20;
    internal static string MenuText21;
    internal static string MenuText22;
    internal static string MenuText23;
    internal static string MenuText24;
    internal static string MenuText25;
    internal static string MenuText26;
    internal static string MenuText27;
    internal static string MenuText28;
    internal static string MenuText29;
    internal static string MenuText30;
    internal static string MenuText31;
    internal static string MenuText32;
    internal static string MenuText33;
    internal static string MenuText34;
    internal static string MenuText35;
  }
}
