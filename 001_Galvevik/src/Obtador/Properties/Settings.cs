/*
 * Declares the user-scope settings for theme colours and a traffic-message flag. Each property
 * reads and writes one entry of the settings store, using a string key that repeats the property's
 * own name. Getters unbox the stored object to Color or bool, and setters replace it without any
 * check. Default values are written as strings in attributes, and the settings system converts
 * them to the property type whenever no user value is stored.
 */
namespace Obtador.Properties {
    
    
    /// <summary>
    /// The user settings that DesignViewModel reads: the theme colours (WPF Color, kept out of
    /// Settings.Designer.cs) and whether traffic messages are shown. Each colour defaults to the
    /// colour BrandingController.LoadDefaults gives the matching brand brush; the three child
    /// colours take its three colours in turn.
    /// </summary>
    internal sealed partial class Settings {
        
        /// <summary>
        /// User scope lets each user override the value at run time. The default string is
        /// "#AARRGGBB" hex, so "#FFFF0000" means alpha FF, red FF, green 00 and blue 00, which is
        /// opaque red.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF0000")]
        public global::System.Windows.Media.Color themeHelpBack {
            get {
                // The stored object is unboxed, so it must already be a Color; an entry of any
                // other type throws InvalidCastException here on read rather than on write.
                return ((global::System.Windows.Media.Color)(this["themeHelpBack"]));
            }
            set {
                // Only the in-memory entry changes; nothing in this setter writes the value to
                // storage itself.
                this["themeHelpBack"] = value;
            }
        }
        
        /// <summary>
        /// Like every entry here, the indexer key must change together with the property name,
        /// because the store looks values up by that string and not by the property.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeHelpFore {
            get {
                return ((global::System.Windows.Media.Color)(this["themeHelpFore"]));
            }
            set {
                this["themeHelpFore"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeFormBack {
            get {
                return ((global::System.Windows.Media.Color)(this["themeFormBack"]));
            }
            set {
                this["themeFormBack"] = value;
            }
        }
        
        /// <summary>
        /// Same pattern as the other colours: the default "#FFFFFFFF" is opaque white, since alpha,
        /// red, green and blue are all FF.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeFormText {
            get {
                return ((global::System.Windows.Media.Color)(this["themeFormText"]));
            }
            set {
                this["themeFormText"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeFormDisplayBack {
            get {
                return ((global::System.Windows.Media.Color)(this["themeFormDisplayBack"]));
            }
            set {
                this["themeFormDisplayBack"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeHeaders {
            get {
                return ((global::System.Windows.Media.Color)(this["themeHeaders"]));
            }
            set {
                this["themeHeaders"] = value;
            }
        }
        
        /// <summary>
        /// "#FFE30613" reads as alpha FF, red E3 (227), green 06 (6) and blue 13 (19), so it is an
        /// opaque, strongly red colour; the button, border and LCD backgrounds share it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFE30613")]
        public global::System.Windows.Media.Color themeFieldForeNormal {
            get {
                return ((global::System.Windows.Media.Color)(this["themeFieldForeNormal"]));
            }
            set {
                this["themeFieldForeNormal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeFieldBackNormal {
            get {
                return ((global::System.Windows.Media.Color)(this["themeFieldBackNormal"]));
            }
            set {
                this["themeFieldBackNormal"] = value;
            }
        }
        
        /// <summary>
        /// The three child defaults run #FFE30613, #FFFFFFFF and #FFFF0000 for Child1, Child2 and
        /// Child3, which is the order the class summary's "in turn" refers to.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFE30613")]
        public global::System.Windows.Media.Color themeChild1 {
            get {
                return ((global::System.Windows.Media.Color)(this["themeChild1"]));
            }
            set {
                this["themeChild1"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeChild2 {
            get {
                return ((global::System.Windows.Media.Color)(this["themeChild2"]));
            }
            set {
                this["themeChild2"] = value;
            }
        }
        
        /// <summary>
        /// Child3 and themeHelpBack share the "#FFFF0000" default, so with no user value both read
        /// back as the same Color.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF0000")]
        public global::System.Windows.Media.Color themeChild3 {
            get {
                return ((global::System.Windows.Media.Color)(this["themeChild3"]));
            }
            set {
                this["themeChild3"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeButtonForeNormal {
            get {
                return ((global::System.Windows.Media.Color)(this["themeButtonForeNormal"]));
            }
            set {
                this["themeButtonForeNormal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFE30613")]
        public global::System.Windows.Media.Color themeButtonBackNormal {
            get {
                return ((global::System.Windows.Media.Color)(this["themeButtonBackNormal"]));
            }
            set {
                this["themeButtonBackNormal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFE30613")]
        public global::System.Windows.Media.Color themeBorderNormal {
            get {
                return ((global::System.Windows.Media.Color)(this["themeBorderNormal"]));
            }
            set {
                this["themeBorderNormal"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeMenuFore {
            get {
                return ((global::System.Windows.Media.Color)(this["themeMenuFore"]));
            }
            set {
                this["themeMenuFore"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color themeLCDFore {
            get {
                return ((global::System.Windows.Media.Color)(this["themeLCDFore"]));
            }
            set {
                this["themeLCDFore"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFE30613")]
        public global::System.Windows.Media.Color themeLCDBack {
            get {
                return ((global::System.Windows.Media.Color)(this["themeLCDBack"]));
            }
            set {
                this["themeLCDBack"] = value;
            }
        }
        
        /// <summary>
        /// The inactive LCD colour also defaults to opaque red, so by default it differs from
        /// themeLCDBack (#FFE30613) only in its green and blue bytes and a slightly lower red.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFF0000")]
        public global::System.Windows.Media.Color themeLCDInactive {
            get {
                return ((global::System.Windows.Media.Color)(this["themeLCDInactive"]));
            }
            set {
                this["themeLCDInactive"] = value;
            }
        }
        
        /// <summary>
        /// The default "False" is converted to bool false, so traffic messages stay off until a
        /// user value turns them on.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool trafficShowMessages {
            get {
                // Unboxed in the same way as the colours, so the store must hold a bool under this
                // key; the setter can only ever put a bool there.
                return ((bool)(this["trafficShowMessages"]));
            }
            set {
                this["trafficShowMessages"] = value;
            }
        }
    }
}
