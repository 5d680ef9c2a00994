/*
 * Holds the application's branding in static properties: company strings, three logos, many WPF
 * brushes, a mode flag and a correction pair. These are filled in one of two ways. LoadBrand
 * parses an XML style file whose root attributes carry strings, base64 images and per-channel ARGB
 * integers, while LoadDefaults and LoadDefaults_Original assign built-in values and a logo read
 * from disk. LoadBrand reads through the private helpers ReadString, ReadInt, ReadDate and
 * ReadImage; the first three turn missing or bad attributes into defaults, while ReadImage lets
 * errors escape to LoadBrand's catch. Because properties are set one by one, a load that fails
 * partway leaves a mix of new and earlier values, and with validate set LoadBrand also compares
 * the loaded logos and button colours against reference files and colours.
 */
using System;
using System.Text;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Windows.Media;
using System.Diagnostics;
using Microsoft.Win32;

namespace Obtador.Helpers
{
    /// <summary>
    /// There is no instance state: every value lives in a static auto-property, so each load
    /// overwrites what any earlier call set, and every reader sees the change at once.
    /// </summary>
    public static class BrandingController
    {
        /// <summary>
        /// Text fields that LoadBrand fills from root attributes such as brand_company and
        /// brand_email. A missing attribute gives an empty string rather than null, whereas before
        /// any load they are null.
        /// </summary>
        public static string BrandCompany { get; set; }
        public static string BrandEmail { get; set; }
        public static string BrandPhone { get; set; }
        public static string BrandLongName { get; set; }
        public static string BrandShortName { get; set; }
        public static string BrandFolder { get; set; }
        public static string BrandURL { get; set; }
        public static string BrandSalesOrder { get; set; }
        /// <summary>
        /// LoadBrand reads this from brand_date as an Int64 Windows file time with UTC kind; when
        /// the attribute is absent or cannot be parsed, it falls back to the local current time.
        /// </summary>
        public static DateTime BrandDate { get; set; }
        /// <summary>
        /// Decoded from base64 attributes. A logo is null when its attribute holds text that is not
        /// valid base64 or not an image, and LoadDefaults points all three at one shared Bitmap.
        /// </summary>
        public static Image BrandLogo { get; set; }
        public static Image BrandLogoSmall { get; set; }
        public static Image BrandLogoCustom { get; set; }

        /// <summary>
        /// Each brush is built from four integer attributes named brand_&lt;key&gt;_a, _r, _g and
        /// _b. A missing channel reads as 0, so a colour with no attributes becomes fully
        /// transparent black, while a channel above 255 or below 0 aborts the load.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandBack { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandDisplayBack { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandHelpBack { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandHelpFore { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandTitle { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandHeaders { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandText { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandLive { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandLiftoutBack { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMenuFore { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMenuHover { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMenuDown { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMenuDisabled { get; set; }

        /// <summary>
        /// Border brushes for the normal, focus and disabled states, read from
        /// brand_bordernormal_*, brand_borderfocus_* and brand_borderdisabled_*.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandBorderNormal { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandBorderFocus { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandBorderDisabled { get; set; }

        /// <summary>
        /// Field background brushes for the normal, hover, down and disabled states, each read from
        /// brand_fieldback&lt;state&gt;_* in LoadBrand.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandFieldBackNormal { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandFieldBackHover { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandFieldBackDown { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandFieldBackDisabled { get; set; }

        /// <summary>
        /// Field foreground counterparts, read from brand_fieldfore&lt;state&gt;_*.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandFieldForeNormal { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandFieldForeHover { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandFieldForeDown { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandFieldForeDisabled { get; set; }

        /// <summary>
        /// The eight button brushes are the only colours that LoadBrand's validation checks: all
        /// four background brushes must equal brandFixed1.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandButtonBackNormal { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandButtonBackHover { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandButtonBackDown { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandButtonBackDisabled { get; set; }

        /// <summary>
        /// All four button foreground brushes must equal brandFixed2 for validation to pass.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandButtonForeNormal { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandButtonForeHover { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandButtonForeDown { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandButtonForeDisabled { get; set; }

        /// <summary>
        /// Plain strings from brand_modela, brand_modelb and brand_modelc; each is empty when its
        /// attribute is absent.
        /// </summary>
        public static string BrandModelA { get; set; }
        public static string BrandModelB { get; set; }
        public static string BrandModelC { get; set; }
        
        /// <summary>
        /// brand_standard has the underlying value 0, so brandMode starts as standard until
        /// LoadBrand sets it. Neither LoadDefaults method changes it.
        /// </summary>
        public enum Brand_Modes { brand_standard, brand_advanced }
        private static Brand_Modes brandMode;
        /// <summary>
        /// The accessors are internal, so code outside this assembly can see the public enum type
        /// but cannot read or set the current mode.
        /// </summary>
        internal static Brand_Modes GetBrandMode() { return brandMode; }
        internal static void SetBrandMode(Brand_Modes mode) { brandMode = mode; }

        /// <summary>
        /// This brush reads attributes named brand_liftoutforeground_*, so an attribute key is not
        /// always the property name in lower case.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandLiftoutFore { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartAxises { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartTitle { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartBack { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartGraph { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartGraphGrid { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartTime { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartValue { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandChartRectangle { get; set; }

        /// <summary>
        /// Read from brand_lcdfore_*, brand_lcdback_* and brand_lcdinactive_*. Like the chart and
        /// message brushes, they are assigned after the brand mode is set, so an error in them
        /// leaves the mode already changed.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandLcdFore { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandLcdBack { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandLcdInactive { get; set; }

        /// <summary>
        /// Read from brand_message&lt;kind&gt;_*, where HEX maps to the lowercase key
        /// brand_messagehex.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush BrandMessageNormal { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMessageEmergency { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMessageHeartbeat { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandMessageHEX { get; set; }

        public static System.Windows.Media.SolidColorBrush BrandStatusFore { get; set; }
        public static System.Windows.Media.SolidColorBrush BrandStatusBack { get; set; }

        /// <summary>
        /// True when brand_correctiondirection parses to any nonzero integer; false when it is 0,
        /// missing or not an integer.
        /// </summary>
        public static bool BrandCorrectionDirection { get; set; }
        /// <summary>
        /// Read through ReadInt, so the file can supply only whole values: "150" gives 150.0f,
        /// while "1.5" fails to parse and gives 0. LoadDefaults sets 100.0f.
        /// </summary>
        public static float BrandCorrectionFactor { get; set; }

        /// <summary>
        /// Returns the MD5 digest of the text as 32 lowercase hex characters. Characters outside
        /// ASCII are encoded as '?' before hashing, so strings that differ only in such characters
        /// hash alike; a null input throws.
        /// </summary>
        public static string MD5Hash(string inputString)
        {
            // A new MD5 object is created on each call, so concurrent callers do not share hash
            // state.
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();

            byte[] inputBytes = Encoding.ASCII.GetBytes(inputString);
            // ComputeHash over the whole array returns the 16-byte digest.
            byte[] hash = md5.ComputeHash(inputBytes);

            // convert byte array to hex string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                // "x2" pads each byte to two lowercase hex digits, for example 0x0A becomes "0a",
                // which keeps the output at exactly twice the digest length.
                sb.Append(hash[i].ToString("x2"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Reads styleFile as XML, overwrites every brand property from the root's attributes in a
        /// fixed order, then loads three reference images from disk. It returns true only from the
        /// validate branch when no check sets errorFlag. Any exception is swallowed and ends at the
        /// final return false, leaving in place the properties assigned before the failure;
        /// examples are a missing file, malformed XML, a missing logo attribute or a colour channel
        /// outside 0 to 255.
        /// </summary>
        public static bool LoadBrand(string styleFile, bool validate = false)
        {
            XmlDocument xd = new XmlDocument();

            // A single try wraps the whole load, so an exception at any step skips every later
            // assignment and all of the validation.
            try
            {
                // File.ReadAllText detects the encoding from a byte order mark or else assumes
                // UTF-8, and LoadXml then parses the resulting string, so an encoding declared
                // inside the XML does not change how the bytes are decoded.
                xd.LoadXml(File.ReadAllText(styleFile));
                
                // All settings are attributes of the root element Obtador_Toolkit. If the root
                // has another name, xNode is null: the string readers fall back to empty strings,
                // the date to now, and the first ReadImage call throws, ending the load with
                // false.
                XmlNode xNode = xd.SelectSingleNode("Obtador_Toolkit");
                // String fields come first. ReadString never throws, so these assignments always
                // succeed and take empty strings for absent attributes.
                BrandCompany = BrandingController.ReadString(xNode, "brand_company");
                BrandEmail = BrandingController.ReadString(xNode, "brand_email");
                BrandPhone = BrandingController.ReadString(xNode, "brand_phone");
                BrandLongName = BrandingController.ReadString(xNode, "brand_longname");
                BrandShortName = BrandingController.ReadString(xNode, "brand_shortname");
                BrandFolder = BrandingController.ReadString(xNode, "brand_folder");
                BrandURL = BrandingController.ReadString(xNode, "brand_url");
                BrandSalesOrder = BrandingController.ReadString(xNode, "brand_salesorder");

                //need to set default date incase not provided, 
                DateTime dt = DateTime.Now;
                // ReadDate returns dt unchanged when the attribute is absent or is not a valid
                // file time.
                BrandDate = BrandingController.ReadDate(xNode, "brand_date", dt);

                // ReadImage has no error handling, so an absent brand_logo, brand_logo_small or
                // brand_logo_custom attribute ends the load here, before any colour is assigned.
                // An attribute that is present but cannot be decoded instead leaves that logo
                // null, and the load goes on.
                BrandLogo = BrandingController.ReadImage(xNode, "brand_logo");
                BrandLogoSmall = BrandingController.ReadImage(xNode, "brand_logo_small");
                BrandLogoCustom = BrandingController.ReadImage(xNode, "brand_logo_custom");

                // Each brush comes from four ReadInt results narrowed by Convert.ToByte, which
                // throws OverflowException outside 0 to 255. For example, brand_back_a="255" with
                // brand_back_r="300" stops the load at this line, leaves BrandBack unchanged and
                // returns false. Channels go to FromArgb in alpha, red, green, blue order.
                BrandBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_back_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_back_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_back_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_back_b"))));
                BrandDisplayBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_displayback_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_displayback_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_displayback_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_displayback_b"))));
                BrandHelpBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpback_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpback_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpback_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpback_b"))));
                BrandHelpFore = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpfore_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpfore_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpfore_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_helpfore_b"))));
                BrandTitle = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_title_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_title_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_title_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_title_b"))));
                BrandHeaders = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_headers_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_headers_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_headers_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_headers_b"))));
                BrandText = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_text_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_text_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_text_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_text_b"))));
                BrandLive = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_live_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_live_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_live_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_live_b"))));
                BrandLiftoutBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutback_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutback_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutback_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutback_b"))));
                BrandMenuFore = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menufore_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menufore_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menufore_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menufore_b"))));
                BrandMenuHover = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menuhover_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menuhover_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menuhover_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menuhover_b"))));
                BrandMenuDown = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudown_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudown_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudown_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudown_b"))));
                BrandMenuDisabled = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudisabled_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudisabled_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudisabled_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_menudisabled_b"))));
                
                // The brushes below follow the same four-channel pattern, so the first failing
                // channel in file order decides which later properties keep their previous values.
                BrandBorderNormal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_bordernormal_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_bordernormal_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_bordernormal_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_bordernormal_b"))));
                BrandBorderFocus = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderfocus_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderfocus_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderfocus_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderfocus_b"))));
                BrandBorderDisabled = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderdisabled_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderdisabled_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderdisabled_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_borderdisabled_b"))));
                
                BrandFieldBackNormal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbacknormal_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbacknormal_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbacknormal_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbacknormal_b"))));
                BrandFieldBackHover = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackhover_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackhover_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackhover_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackhover_b"))));
                BrandFieldBackDown = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdown_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdown_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdown_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdown_b"))));
                BrandFieldBackDisabled = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdisabled_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdisabled_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdisabled_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldbackdisabled_b"))));
                
                BrandFieldForeNormal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforenormal_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforenormal_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforenormal_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforenormal_b"))));
                BrandFieldForeHover = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforehover_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforehover_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforehover_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforehover_b"))));
                BrandFieldForeDown = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedown_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedown_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedown_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedown_b"))));
                BrandFieldForeDisabled = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedisabled_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedisabled_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedisabled_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_fieldforedisabled_b"))));
                BrandButtonBackNormal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbacknormal_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbacknormal_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbacknormal_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbacknormal_b"))));
                BrandButtonBackHover = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackhover_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackhover_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackhover_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackhover_b"))));
                BrandButtonBackDown = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdown_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdown_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdown_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdown_b"))));
                BrandButtonBackDisabled = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdisabled_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdisabled_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdisabled_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonbackdisabled_b"))));
                BrandButtonForeNormal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforenormal_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforenormal_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforenormal_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforenormal_b"))));
                BrandButtonForeHover = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforehover_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforehover_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforehover_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforehover_b"))));
                BrandButtonForeDown = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedown_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedown_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedown_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedown_b"))));
                BrandButtonForeDisabled = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedisabled_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedisabled_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedisabled_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_buttonforedisabled_b"))));

                // Model strings are read between the button brushes and the chart brushes, so a
                // colour error above leaves them at their earlier values.
                BrandModelA = BrandingController.ReadString(xNode, "brand_modela");
                BrandModelB = BrandingController.ReadString(xNode, "brand_modelb");
                BrandModelC = BrandingController.ReadString(xNode, "brand_modelc");

                // The mode comes from brand_advanced. Only the exact, case-sensitive text no
                // selects standard; anything else selects advanced, including an absent attribute,
                // which reads as empty.
                String BrandAdvancedString = BrandingController.ReadString(xNode, "brand_advanced");
                if(BrandAdvancedString.CompareTo("no") == 0)
                {
                    BrandingController.SetBrandMode(Brand_Modes.brand_standard);
                    // Debug.Print is compiled only into DEBUG builds, so this trace does nothing
                    // in release builds.
                    Debug.Print(BrandAdvancedString);
                }
                else
                {
                    BrandingController.SetBrandMode(Brand_Modes.brand_advanced);
                    Debug.Print(BrandAdvancedString);
                }

                // A colour error from here on leaves the brand mode already updated, because
                // SetBrandMode ran above.
                BrandLiftoutFore = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutforeground_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutforeground_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutforeground_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_liftoutforeground_b"))));
                BrandChartAxises = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartaxises_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartaxises_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartaxises_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartaxises_b"))));
                BrandChartTitle = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttitle_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttitle_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttitle_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttitle_b"))));
                BrandChartBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartback_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartback_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartback_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartback_b"))));
                BrandChartGraph = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraph_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraph_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraph_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraph_b"))));
                BrandChartGraphGrid = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraphgrid_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraphgrid_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraphgrid_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartgraphgrid_b"))));
                BrandChartTime = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttime_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttime_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttime_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_charttime_b"))));
                BrandChartValue = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartvalue_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartvalue_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartvalue_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartvalue_b"))));
                BrandChartRectangle = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartrectangle_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartrectangle_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartrectangle_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_chartrectangle_b"))));
                BrandLcdFore = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdfore_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdfore_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdfore_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdfore_b"))));
                BrandLcdBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdback_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdback_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdback_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdback_b"))));
                BrandLcdInactive = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdinactive_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdinactive_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdinactive_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_lcdinactive_b"))));
                BrandMessageNormal = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagenormal_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagenormal_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagenormal_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagenormal_b"))));
                BrandMessageEmergency = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageemergency_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageemergency_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageemergency_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageemergency_b"))));
                BrandMessageHeartbeat = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageheartbeat_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageheartbeat_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageheartbeat_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messageheartbeat_b"))));
                BrandMessageHEX = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagehex_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagehex_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagehex_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_messagehex_b"))));
                // Reads brand_statusforeground_* rather than a key ending in fore.
                BrandStatusFore = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusforeground_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusforeground_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusforeground_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusforeground_b"))));
                BrandStatusBack = new SolidColorBrush(System.Windows.Media.Color.FromArgb(Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusback_a")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusback_r")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusback_g")), Convert.ToByte(BrandingController.ReadInt(xNode, "brand_statusback_b"))));

                BrandCorrectionDirection = (BrandingController.ReadInt(xNode, "brand_correctiondirection") != 0);
                // The int result converts implicitly to float, so 150 becomes 150.0f.
                BrandCorrectionFactor = BrandingController.ReadInt(xNode, "brand_correctionfactor");

                // These are the reference colours for validation: brandFixed1 for the button
                // backgrounds and brandFixed2 for the button foregrounds. They are built even when
                // validate is false.
                System.Windows.Media.Color brandFixed1 = System.Windows.Media.Color.FromArgb((byte)255, (byte)176, (byte)2, (byte)0);             //colour
                System.Windows.Media.Color brandFixed2 = System.Windows.Media.Color.FromArgb((byte)255, (byte)213, (byte)213, (byte)213);         //background colour
                // Paths are relative to the process working directory, not the executable folder.
                // By this point every brand property is already assigned, so a missing file only
                // changes the returned value. A Bitmap built from a path keeps that file open
                // until it is disposed as the load ends.
                using Image brandFixedImage1 = new Bitmap(@"Obtador_Helpers/Obtador_logo.png");       //logo
                using Image brandFixedImage2 = new Bitmap(@"Obtador_Helpers/Obtador_logo_small.png"); //small logo
                using Image brandFixedImage3 = new Bitmap(@"Obtador_Helpers/Obtador.png");           //custom logo

                // Everything in this block only compares values and assigns no property, so
                // validation never changes what was loaded.
                if (validate == true)
                {
                    // errorFlag collects failures so that every check runs before the single
                    // decision at the end.
                    bool errorFlag = false;

                    if ((brandFixedImage1 != null) && (brandFixedImage2 != null) && (brandFixedImage3 != null))
                    {
                        // Normalises an image to the base64 of a fresh PNG encoding, so the
                        // comparison is between re-encoded pixel data rather than the bytes the
                        // images came from. A null image maps to an empty string, which differs
                        // from any encoded image and so counts as a mismatch.
                        Func<Image, string> imageToBase64 = image =>
                        {
                            if (image == null)
                            {
                                return string.Empty;
                            }

                            // The stream is disposed only after ToArray has copied its bytes, so
                            // the returned string does not depend on the stream.
                            using (MemoryStream ms = new MemoryStream())
                            {
                                // An exception from Save leaves the lambda and reaches LoadBrand's
                                // catch, which returns false.
                                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                                return Convert.ToBase64String(ms.ToArray());
                            }
                        };

                        // The three reference strings are computed once here, while each loaded
                        // logo is encoded inside the comparison below.
                        String logoImg1 = imageToBase64(brandFixedImage1);
                        String logoImg2 = imageToBase64(brandFixedImage2);
                        String logoImg3 = imageToBase64(brandFixedImage3);

                        // Each loaded logo is paired with its fixed file: BrandLogo with
                        // Obtador_logo.png, BrandLogoSmall with Obtador_logo_small.png and
                        // BrandLogoCustom with Obtador.png. A mismatch marks failure, but the
                        // colour checks still run.
                        if ((logoImg1.CompareTo(imageToBase64(BrandLogo)) != 0) || (logoImg2.CompareTo(imageToBase64(BrandLogoSmall)) != 0) || (logoImg3.CompareTo(imageToBase64(BrandLogoCustom)) != 0))
                        {
                            errorFlag = true;
                        }
                    }
                    else
                    {
                        return false;
                    }

                    if (validate == true)
                    {
                        // If any one of the four button background brushes differs from
                        // brandFixed1, validation fails; the comparison is on channel values, so
                        // an alpha of 254 instead of 255 is enough.
                        if ((brandFixed1 != BrandButtonBackNormal.Color) || (brandFixed1 != BrandButtonBackHover.Color) || (brandFixed1 != BrandButtonBackDown.Color) || (brandFixed1 != BrandButtonBackDisabled.Color))
                        {
                            errorFlag = true;
                        }
                        // In the same way, all four button foreground brushes must equal
                        // brandFixed2.
                        if ((brandFixed2 != BrandButtonForeNormal.Color) || (brandFixed2 != BrandButtonForeHover.Color) || (brandFixed2 != BrandButtonForeDown.Color) || (brandFixed2 != BrandButtonForeDisabled.Color))
                        {
                            errorFlag = true;
                        }
                    }

                    if (errorFlag == false)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch { }

            // Reached after a caught exception and after every load with validate false.
            return false;
        }

        /// <summary>
        /// Converts a System.Drawing colour to a new WPF SolidColorBrush by copying its A, R, G and
        /// B bytes. Each call returns a separate brush, so properties set from the same colour do
        /// not share one brush object.
        /// </summary>
        private static System.Windows.Media.SolidColorBrush ToBrush(System.Drawing.Color color)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
        }

        /// <summary>
        /// Assigns built-in values to every property that LoadBrand sets, without reading any XML,
        /// and leaves the brand mode unchanged. The logo Bitmap is created before any assignment,
        /// so a missing file makes its constructor throw before any property changes, and with no
        /// catch here the exception reaches the caller.
        /// </summary>
        public static void LoadDefaults()
        {
            System.Drawing.Color brandAdvanced = System.Drawing.Color.FromArgb((byte)255, (byte)255, (byte)000, (byte)000);      //red as default
            System.Drawing.Color brandCustom1 = System.Drawing.Color.FromArgb((byte)255, (byte)227, (byte)6, (byte)19);       //standard colours
            System.Drawing.Color brandCustom2 = System.Drawing.Color.FromArgb((byte)255, (byte)255, (byte)255, (byte)255);
            // Loaded from a path relative to the working directory; the Bitmap keeps that file
            // open for as long as it lives.
            Image brandLogo = new System.Drawing.Bitmap(@"Obtador_Helpers/Obtador.png");

            BrandingController.BrandCompany = "Obtador Electronics";
            BrandingController.BrandEmail = "support@vendor.example";
            BrandingController.BrandPhone = "+44 (0)1632 960000";
            BrandingController.BrandLongName = "DSC Toolkit";
            BrandingController.BrandShortName = "DSC";
            BrandingController.BrandFolder = "DSC Toolkit";
            BrandingController.BrandURL = "https://www.vendor.example";
            BrandingController.BrandSalesOrder = "VENDOR-SQ1806-2";
            // The date is set to the current local time, not to a value from any file.
            BrandingController.BrandDate = DateTime.Now;
            // One Image instance backs all three logo properties, so disposing or altering it
            // through any of them affects the others.
            BrandingController.BrandLogo = brandLogo;
            BrandingController.BrandLogoCustom = brandLogo;
            BrandingController.BrandLogoSmall = brandLogo;
           
            // Brush roles are mapped onto only three colours, so many properties share a colour,
            // yet each holds its own brush instance from ToBrush.
            BrandingController.BrandBack = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandDisplayBack = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandHelpBack = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandHelpFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandTitle = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandHeaders = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandText = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandLive = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandLiftoutBack = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandMenuFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandMenuHover = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandMenuDown = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandMenuDisabled = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandBorderNormal = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandBorderFocus = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandBorderDisabled = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandFieldBackNormal = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandFieldBackHover = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandFieldBackDown = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandFieldBackDisabled = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandFieldForeNormal = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandFieldForeHover = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandFieldForeDown = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandFieldForeDisabled = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandButtonBackNormal = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandButtonBackHover = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandButtonBackDown = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandButtonBackDisabled = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandButtonForeNormal = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandButtonForeHover = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandButtonForeDown = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandButtonForeDisabled = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandModelA = "Model A";
            BrandingController.BrandModelB = "Model B";
            BrandingController.BrandModelC = "Model C";

            BrandingController.BrandLiftoutFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartAxises = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandChartTitle = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartBack = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandChartGraph = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartGraphGrid = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandChartTime = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartValue = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandChartRectangle = BrandingController.ToBrush(brandCustom1);

            BrandingController.BrandLcdFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandLcdBack = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandLcdInactive = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandMessageNormal = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandMessageEmergency = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandMessageHeartbeat = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandMessageHEX = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandStatusFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandStatusBack = BrandingController.ToBrush(brandCustom1);

            BrandingController.BrandCorrectionDirection = false;
            BrandingController.BrandCorrectionFactor = 100.0f;
        }

        /// <summary>
        /// Makes the same assignments as LoadDefaults, role for role, but sets brandCustom1 and
        /// brandCustom2 to the same channel values as brandFixed1 and brandFixed2 in LoadBrand.
        /// Everything else is identical, including the shared logo Bitmap and the unchanged brand
        /// mode.
        /// </summary>
        public static void LoadDefaults_Original()
        {
            System.Drawing.Color brandAdvanced = System.Drawing.Color.FromArgb((byte)255, (byte)255, (byte)000, (byte)000);      //red as default
            System.Drawing.Color brandCustom1 = System.Drawing.Color.FromArgb((byte)255, (byte)176, (byte)2, (byte)0);
            System.Drawing.Color brandCustom2 = System.Drawing.Color.FromArgb((byte)255, (byte)213, (byte)213, (byte)213);
            Image brandLogo = new System.Drawing.Bitmap(@"Obtador_Helpers/Obtador.png");

            BrandingController.BrandCompany = "Obtador Electronics";
            BrandingController.BrandEmail = "support@vendor.example";
            BrandingController.BrandPhone = "+44 (0)1632 960000";
            BrandingController.BrandLongName = "DSC Toolkit";
            BrandingController.BrandShortName = "DSC";
            BrandingController.BrandFolder = "DSC Toolkit";
            BrandingController.BrandURL = "https://www.vendor.example";
            BrandingController.BrandSalesOrder = "VENDOR-SQ1806-2";
            BrandingController.BrandDate = DateTime.Now;
            BrandingController.BrandLogo = brandLogo;
            BrandingController.BrandLogoCustom = brandLogo;
            BrandingController.BrandLogoSmall = brandLogo;

            BrandingController.BrandBack = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandDisplayBack = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandHelpBack = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandHelpFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandTitle = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandHeaders = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandText = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandLive = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandLiftoutBack = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandMenuFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandMenuHover = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandMenuDown = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandMenuDisabled = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandBorderNormal = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandBorderFocus = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandBorderDisabled = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandFieldBackNormal = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandFieldBackHover = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandFieldBackDown = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandFieldBackDisabled = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandFieldForeNormal = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandFieldForeHover = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandFieldForeDown = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandFieldForeDisabled = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandButtonBackNormal = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandButtonBackHover = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandButtonBackDown = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandButtonBackDisabled = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandButtonForeNormal = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandButtonForeHover = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandButtonForeDown = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandButtonForeDisabled = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandModelA = "Model A";
            BrandingController.BrandModelB = "Model B";
            BrandingController.BrandModelC = "Model C";

            BrandingController.BrandLiftoutFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartAxises = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandChartTitle = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartBack = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandChartGraph = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartGraphGrid = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandChartTime = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandChartValue = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandChartRectangle = BrandingController.ToBrush(brandCustom1);

            BrandingController.BrandLcdFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandLcdBack = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandLcdInactive = BrandingController.ToBrush(brandAdvanced);

            BrandingController.BrandMessageNormal = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandMessageEmergency = BrandingController.ToBrush(brandCustom1);
            BrandingController.BrandMessageHeartbeat = BrandingController.ToBrush(brandAdvanced);
            BrandingController.BrandMessageHEX = BrandingController.ToBrush(brandCustom2);

            BrandingController.BrandStatusFore = BrandingController.ToBrush(brandCustom2);
            BrandingController.BrandStatusBack = BrandingController.ToBrush(brandCustom1);

            BrandingController.BrandCorrectionDirection = false;
            BrandingController.BrandCorrectionFactor = 100.0f;
        }

        /// <summary>
        /// Reads the attribute and decodes it with ImageFromBase64. Unlike the other readers it has
        /// no try block: a null node or an absent attribute throws NullReferenceException to the
        /// caller, while bad content returns null from the decoder.
        /// </summary>
        private static Image ReadImage(XmlNode node, String imgAttribute)
        {
            return BrandingController.ImageFromBase64(node.Attributes[imgAttribute].Value);
        }

        /// <summary>
        /// Returns the attribute text, or strDefault when node is null or the attribute is absent;
        /// both of those cases throw inside the try and are swallowed. An attribute that is present
        /// with an empty value returns empty, not the default.
        /// </summary>
        private static string ReadString(XmlNode node, String strAttribute, String strDefault = "")
        {
            string value = strDefault;

            try
            {
                value = node.Attributes[strAttribute].Value;
            }
            catch { }

            return value;
        }

        /// <summary>
        /// Parses the attribute as a 64-bit Windows file time and converts it with
        /// DateTime.FromFileTimeUtc, so the result has UTC kind while the fallback that LoadBrand
        /// passes is local. Text that is not an integer, a negative value, or a value beyond
        /// DateTime's range throws inside the try and yields dtDefault.
        /// </summary>
        private static DateTime ReadDate(XmlNode node, string strAttribute, DateTime dtDefault)
        {
            DateTime dt = dtDefault;

            try
            {
                dt = DateTime.FromFileTimeUtc(Int64.Parse(node.Attributes[strAttribute].Value));
            }
            catch { }

            return dt;
        }

        /// <summary>
        /// Convert.ToInt32 parses with the current culture. An absent attribute, a null node,
        /// non-integer text such as "1.5", or a value beyond Int32 falls back to intDefault, which
        /// is 0 for every call in LoadBrand. Range checks for colour bytes are left to the caller's
        /// Convert.ToByte.
        /// </summary>
        private static int ReadInt(XmlNode node, string strAttribute, int intDefault = 0)
        {
            int intValue = intDefault;

            try
            {
                intValue = Convert.ToInt32(node.Attributes[strAttribute].Value);
            }
            catch { }

            return intValue;
        }

        /// <summary>
        /// Decodes base64 text into bytes and lets System.Drawing detect the image format from
        /// them. Any failure, such as invalid base64, null input or bytes that are not an image,
        /// returns null instead of throwing.
        /// </summary>
        public static Image ImageFromBase64(string encodedImage)
        {
            try
            {
                var image = Convert.FromBase64String(encodedImage);

                // The stream is left open: the image reads from it for as long as it lives.
                var ms = new MemoryStream(image);
                return Image.FromStream(ms);
            }
            catch { }
            // Reached on any failure above; LoadBrand stores this null as the logo.
            return null;
        }
    }
}
