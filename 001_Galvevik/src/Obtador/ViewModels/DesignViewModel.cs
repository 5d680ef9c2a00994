/*
 * Supplies bindable display values for a WPF view model. Each THEME_ property returns a new
 * SolidColorBrush built from a color held in the shared Settings.Default singleton. Before reading
 * that color, each one calls ApplyChildTheme if the appliedChildTheme flag is still false. The
 * unit and status strings and the two float values are fixed constants. TrafficShowMessages reads
 * and writes a setting directly.
 */
namespace Obtador.ViewModels {
    using System;
    using System.Windows.Media;
    
    
    public partial class DesignViewModel {
        
        /// <summary>
        /// Guards the theme step that the brush getters share. The constructor sets it to false, so
        /// the first brush read on a new instance calls ApplyChildTheme before any color is read.
        /// </summary>
        private bool appliedChildTheme;
        
        /// <summary>
        /// Every THEME_ getter works in the same order: it checks the flag and runs the theme step,
        /// then wraps the current setting color in a brush. Any change to this pattern should be
        /// made in all of the getters.
        /// </summary>
        public SolidColorBrush THEME_HELPBACK {
            get {
                if ((this.appliedChildTheme == false)) {
                    // This runs before the settings value is read, so anything the theme step
                    // changes is already in place for the color returned by this same call.
                    this.ApplyChildTheme();
                }
                // SolidColorBrush takes a Color here, so the setting must hold a Color. A new
                // brush is built on each read, so callers never share one instance, and the
                // current setting value is used each time.
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeHelpBack);
            }
        }
        
        public SolidColorBrush THEME_HELPFORE {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeHelpFore);
            }
        }
        
        public SolidColorBrush THEME_FORMBACK {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeFormBack);
            }
        }
        
        public SolidColorBrush THEME_FORMTEXT {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeFormText);
            }
        }
        
        public SolidColorBrush THEME_FORMDISPLAYBACK {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeFormDisplayBack);
            }
        }
        
        public SolidColorBrush THEME_HEADERS {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeHeaders);
            }
        }
        
        public SolidColorBrush THEME_FIELDFORENORMAL {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeFieldForeNormal);
            }
        }
        
        public SolidColorBrush THEME_FIELDBACKNORMAL {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeFieldBackNormal);
            }
        }
        
        /// <summary>
        /// The three child brushes read three separate settings. Changing one of them does not
        /// affect the other two.
        /// </summary>
        public SolidColorBrush THEME_CHILD1 {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeChild1);
            }
        }
        
        public SolidColorBrush THEME_CHILD2 {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeChild2);
            }
        }
        
        public SolidColorBrush THEME_CHILD3 {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeChild3);
            }
        }
        
        public SolidColorBrush THEME_BUTTONFORENORMAL {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeButtonForeNormal);
            }
        }
        
        public SolidColorBrush THEME_BUTTONBACKNORMAL {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeButtonBackNormal);
            }
        }
        
        public SolidColorBrush THEME_BORDERNORMAL {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeBorderNormal);
            }
        }
        
        public SolidColorBrush THEME_MENUFORE {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeMenuFore);
            }
        }
        
        /// <summary>
        /// The LCD foreground, background and inactive brushes follow the same check-then-read
        /// order as the other theme getters.
        /// </summary>
        public SolidColorBrush THEME_LCDFORE {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeLCDFore);
            }
        }
        
        public SolidColorBrush THEME_LCDBACK {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeLCDBack);
            }
        }
        
        public SolidColorBrush THEME_LCDINACTIVE {
            get {
                if ((this.appliedChildTheme == false)) {
                    this.ApplyChildTheme();
                }
                return new System.Windows.Media.SolidColorBrush(Obtador.Properties.Settings.Default.themeLCDInactive);
            }
        }
        
        /// <summary>
        /// This returns fixed text with no setting behind it. CELL_UNITS and SYS_UNITS return the
        /// same string, so a view showing both will display the same units until one of them is
        /// changed.
        /// </summary>
        public string CELL_UNITS {
            get {
                return "lbft";
            }
        }
        
        public string SYS_UNITS {
            get {
                return "lbft";
            }
        }
        
        /// <summary>
        /// This is a constant string that no setting or state in this class can alter.
        /// </summary>
        public string STATUS_LEFT {
            get {
                return "scm";
            }
        }
        
        /// <summary>
        /// This passes straight through to the Settings.Default singleton, so every DesignViewModel
        /// instance sees and changes the same value. The setter only changes the in-memory setting.
        /// ApplicationSettingsBase keeps a value across runs only when Save is called, and this
        /// setter does not call it.
        /// </summary>
        public bool TrafficShowMessages {
            get {
                return Obtador.Properties.Settings.Default.trafficShowMessages;
            }
            set {
                Obtador.Properties.Settings.Default.trafficShowMessages = value;
            }
        }
        
        /// <summary>
        /// Because the flag starts false, the theme step runs again on the first brush read of each
        /// new instance.
        /// </summary>
        public DesignViewModel() {
            this.appliedChildTheme = false;
        }
        
        /// <summary>
        /// The literal is boxed as a double and then converted, so Convert.ToSingle rounds 1.039 to
        /// the nearest float. The value is rebuilt on every read and has no backing field.
        /// </summary>
        public float SGAI {
            get {
                object tempSGAI = 1.039;
                return System.Convert.ToSingle(tempSGAI);
            }
        }
        
        /// <summary>
        /// 0.5 is exactly representable as a float, so this always returns exactly 0.5f after the
        /// conversion from the boxed double.
        /// </summary>
        public float SOFS {
            get {
                object tempSOFS = 0.5;
                return System.Convert.ToSingle(tempSOFS);
            }
        }
    }
}
