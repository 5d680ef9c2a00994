/*
 * Declares the shared data shapes and static tables for an HTML-like text renderer. These cover
 * tag descriptors with capability flags, symbol and Roman numeral tables, default layout values,
 * event argument classes with their handler delegates, and a small per-type property registry.
 * Defines holds every table in public static fields that are not readonly, so all code in the
 * program reads the same arrays and any reassignment is seen by every reader.
 * DependencyProperty<AnyType> keeps one static list for each type argument. Register adds an
 * instance to that list, and the static SetValue and GetValue find that instance by reference
 * before touching its stored value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Galvevik.Controls
{
    /// <summary>
    /// Bit values, so a tag's capabilities combine with |: cANIMATION|cFORMATTED is 3 and
    /// cANIMATION|cFONT|cFORMATTED is 7. Test one capability with (flags &amp; HTMLFlag.cFONT) !=
    /// 0; HasFlag(HTMLFlag.none) is true for every value.
    /// </summary>
    [Flags]
    public enum HTMLFlag
    {
        none = 0,
        cANIMATION = 1,
        cFORMATTED = 2,
        cFONT = 4,
        cIMAGE = 8
    }

    public enum symbolType
    {
        sFORMATTED
    }

    public class CurrentStateType
    {
    }

    /// <summary>
    /// Each field is a System.Windows.Media.Color struct, so it holds default(Color), with all four
    /// channels zero, until assigned.
    /// </summary>
    public class ColorSettings
    {
        public Color fontColor;
        public Color urlColor;
        public Color activeColor;
        public Color visitedColor;
        public Color backGroundColor;
    }
    /// <summary>
    /// This type is non-generic, so a bare KeyValuePair names this class even where
    /// System.Collections.Generic is imported, while KeyValuePair&lt;K,V&gt; still names the
    /// framework struct.
    /// </summary>
    public class KeyValuePair
    {
        public string key, value;
    }
    /// <summary>
    /// Each flag is independent; nothing here stops regular from being true together with bold or
    /// italic.
    /// </summary>
    public class FontStyleSet
    {
        public bool bold, italic, regular, strikeout, underline;
    }
    /// <summary>
    /// Describes one tag by name, capability flags and nesting level; every entry in the Builtin
    /// tables is built with level 0.
    /// </summary>
    public class HTMLTagInfo
    {
        /// <summary>
        /// Name of the tag at the root of every HtmlTagTree.
        /// </summary>
        public const string ROOT_TAG = "ROOT";

        public string Html;
        public HTMLFlag flags;
        public short tagLevel;

        public HTMLTagInfo(string aHtml, HTMLFlag aFlags, short aTagLevel)
        {
            this.Html = aHtml;
            this.tagLevel = aTagLevel;
            this.flags = aFlags;
        }
    }

    /// <summary>
    /// Pairs a symbol's source text with an integer code and a kind; every built-in entry uses
    /// sFORMATTED, the only kind declared.
    /// </summary>
    public class SymbolInfo
    {
        public string symbol;
        public int code;
        public symbolType type;

        public SymbolInfo(string aSymbol, int aCode, symbolType aType)
        {
            this.symbol = aSymbol;
            this.type = aType;
            this.code = aCode;
        }
    }

    public class loadOptionsType
    {
        public bool updateHtml, drawHtml,
            loadImage, alignImage;
        public int maxWidth, maxHeight;
    }

    public class RomanDigits
    {
        public uint value;
        public string rep;

        public RomanDigits(uint aValue, string aRep)
        {
            this.value = aValue;
            this.rep = aRep;
        }
    }
    public class Defines
    {
        public static int
            border = 1;
        /// <summary>
        /// At run time symbolList holds backslash escapes such as \* and \(, so those characters
        /// stay literal if the text is placed in a regular expression. picMask is a pattern for a
        /// dot followed by one of five image extensions. It has no anchor, so it matches that text
        /// anywhere in the input, and letter case counts unless the caller asks otherwise.
        /// </summary>
        public static String 
            symbolList = "\\*><\\.:\\(\\)$#~&",

            picMask = @"\.(gif|jpg|jpeg|bmp|png)";
        /// <summary>
        /// These are default sizes in pixels or characters as the renderer applies them; since the
        /// fields are not readonly, any assignment changes the default for every later reader.
        /// </summary>
        public static int
            defaultListIndent = 25,
            defaultBlockQuoteIndent = 10,
            defaultHRuleHeight = 2,
            defaultHRuleMargin = 5,
            defaultWidth = 640;
        public static String
            defaultFntName = @"Maiandra GD";
        public static int
            defaultFntSize = 16;
        /// <summary>
        /// No initializers, so both are null until some code assigns them.
        /// </summary>
        public static String
            lineBreak, formattedSpacing;
        
        /// <summary>
        /// The entries are in alphabetical order of tag name. Some tags combine flags, such as FONT
        /// and FONTSTYLE with value 7, while BR, CENTER and the other layout-only tags carry none
        /// (0).
        /// </summary>
        public static HTMLTagInfo[]
            BuiltinTags = new HTMLTagInfo[]{
                new HTMLTagInfo("A",HTMLFlag.cANIMATION|HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("B",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("BLOCKQUOTE",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("BR",HTMLFlag.none,0),
                new HTMLTagInfo("CENTER",HTMLFlag.none,0),
                new HTMLTagInfo("FONT",HTMLFlag.cANIMATION|HTMLFlag.cFONT|HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("FONTSTYLE",HTMLFlag.cANIMATION|HTMLFlag.cFONT|HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("FOOT",HTMLFlag.none,0),
                new HTMLTagInfo("H1",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("H2",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("H3",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("H4",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("H5",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("H6",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("HTML",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("I",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("IMG",HTMLFlag.cANIMATION|HTMLFlag.cIMAGE,0),
                new HTMLTagInfo("IMGMAP",HTMLFlag.none,0),
                new HTMLTagInfo("INPUT",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("INPUTTEXT",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("INPUTBUTTON",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("INPUTTEXTAREA",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("JUMPER",HTMLFlag.none,0),
                new HTMLTagInfo("LAYER",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("OL",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("P",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("PRE",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("RND",HTMLFlag.none,0),
                new HTMLTagInfo("S",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("SPACE",HTMLFlag.none,0),
                new HTMLTagInfo("STRONG",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("SUB",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("SUP",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("TAB",HTMLFlag.none,0),
                new HTMLTagInfo("TABLE",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("TEXTAREA",HTMLFlag.cANIMATION|HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("TT",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("U",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("UL",HTMLFlag.cFORMATTED,0)
            };
            
        /// <summary>
        /// Maps source text to an integer code. The source text is a single character such as "*"
        /// or a word such as "TM" or "Euro", so matching has to handle keys of different lengths.
        /// </summary>
        public static SymbolInfo[]
            BuiltinSymbols = new SymbolInfo[]{
                new SymbolInfo("*",9679,symbolType.sFORMATTED),
                new SymbolInfo(">",8658,symbolType.sFORMATTED),
                new SymbolInfo("<",8656,symbolType.sFORMATTED),
                new SymbolInfo(".",8226,symbolType.sFORMATTED),
                new SymbolInfo(":",8230,symbolType.sFORMATTED),
                new SymbolInfo("(c)",169,symbolType.sFORMATTED),
                new SymbolInfo(")",9823,symbolType.sFORMATTED),
                new SymbolInfo("$",36,symbolType.sFORMATTED),
                new SymbolInfo("#",35,symbolType.sFORMATTED),
                new SymbolInfo("~",126,symbolType.sFORMATTED),
                new SymbolInfo("LangLeft >",9001,symbolType.sFORMATTED),
                new SymbolInfo("LangRight <",9002,symbolType.sFORMATTED),
                new SymbolInfo("TM",8482,symbolType.sFORMATTED),
                new SymbolInfo("Reg (R)",174,symbolType.sFORMATTED),
                new SymbolInfo("Degree",176,symbolType.sFORMATTED),
                new SymbolInfo("SqRt",8730,symbolType.sFORMATTED),
                new SymbolInfo("Euro",8364,symbolType.sFORMATTED)
            };
            
        /// <summary>
        /// The single entry is the four-letter text "null", not a null reference.
        /// </summary>
        public static String[]
            BuiltinStyles = new String[]{
                "null"
            };
    
        /// <summary>
        /// The entries run from largest value to smallest, with the subtractive pairs 900, 400, 90,
        /// 40, 9 and 4 in place. Repeatedly taking the first value that still fits therefore spells
        /// a number: 1994 takes 1000, 900, 90 and 4, giving MCMXCIV. Values are unsigned, and zero
        /// takes no entry.
        /// </summary>
        public static RomanDigits[]
            BuiltinRomans = new RomanDigits[]{
                new RomanDigits(1000,"M"),
                new RomanDigits(900,"CM"),
                new RomanDigits(500,"D"),
                new RomanDigits(400,"CD"),
                new RomanDigits(100,"C"),
                new RomanDigits(90,"XC"),
                new RomanDigits(50,"L"),
                new RomanDigits(40,"XL"),
                new RomanDigits(10,"X"),
                new RomanDigits(9,"IX"),
                new RomanDigits(5,"V"),
                new RomanDigits(4,"IV"),
                new RomanDigits(1,"I")
            };
        /// <summary>
        /// Uses the same descriptor type as BuiltinTags, but for bracket codes. The names keep
        /// mixed case, with color, size and br in lower case, so a case-sensitive lookup must use
        /// that spelling.
        /// </summary>
        public static HTMLTagInfo[]
            BuiltinBBCodes = new HTMLTagInfo[]{
                new HTMLTagInfo("IMG",HTMLFlag.cANIMATION|HTMLFlag.cIMAGE,0),
                new HTMLTagInfo("EMAIL",HTMLFlag.cANIMATION,0),
                new HTMLTagInfo("CODE",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("B",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("I",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("QUOTE",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("U",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("LIST",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("color",HTMLFlag.cFONT|HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("*",HTMLFlag.none,0),
                new HTMLTagInfo("size",HTMLFlag.cFORMATTED,0),
                new HTMLTagInfo("br",HTMLFlag.none,0)
            };

        public static void DebugUnit()
        {
        }

        /// <summary>
        /// Read-only after construction: currentTag and targetURL return what the constructor
        /// received, and neither has a setter.
        /// </summary>
        public class LinkClickEventArgs : System.EventArgs
        {
            private Object _CurrentTag;
            private string _TargetURL;
            public Object currentTag
            {
                get { return _CurrentTag; }
            }
            public string targetURL
            {
                get { return _TargetURL; }
            }
            public LinkClickEventArgs(Object aTag, string aURL)
            {
                _CurrentTag = aTag;
                _TargetURL = aURL;
            }
        }

        /// <summary>
        /// work is a public field, so a handler can change the value that later handlers see when
        /// they receive the same instance.
        /// </summary>
        public class mhWorkEventArgs : System.EventArgs
        {
            public enum WorkType
            {
                wUpdate,
                wLoad,
                wDraw
            }
            public WorkType work;
            public mhWorkEventArgs(WorkType aWorkType)
            {
                work = aWorkType;
            }
        }
        
        public class FormElementEventArgs : System.EventArgs
        {
            public Object ElementTag;
            public FormElementEventArgs(Object aTag) {
                ElementTag = aTag;
            }
        }

        /// <summary>
        /// Handler signatures for the three argument classes above, each in the (sender, args)
        /// shape of EventHandler.
        /// </summary>
        public delegate void FormEventHandler(object sender, FormElementEventArgs e);
        public delegate void LinkClickEventHandler(object sender, LinkClickEventArgs e);
        public delegate void mhWorkEventHandler(object sender, mhWorkEventArgs e);
    }

    /// <summary>
    /// AnyType only separates registries: C# gives each constructed generic type its own static
    /// fields, so DependencyProperty&lt;int&gt; and DependencyProperty&lt;string&gt; keep separate
    /// lists. PropertyMetadata here names the empty class in this namespace, which takes precedence
    /// over the one imported from System.Windows. ValidateValueCallback comes from System.Windows.
    /// </summary>
    public class DependencyProperty<AnyType>
    {
        /// <summary>
        /// Filled by Register. Entries are matched by reference, because the class does not
        /// override Equals.
        /// </summary>
        private static List<DependencyProperty<AnyType>> _ManagedProperties;

        private string _Name;
        private object _Value;
        private Type _PropertyType;
        private Type _OwnerType;
        private PropertyMetadata _TypeMetadata;
        private ValidateValueCallback _ValidateValueCallBack;
        public Type PropertyType { 
            get { return _PropertyType; } 
        }
        internal object ReadValue() { return _Value; }
        internal void SetValue(object PropertyValue) { _Value = PropertyValue; }
        private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata, ValidateValueCallback validateValueCallback)
        {
            _Name = name;
            _PropertyType = propertyType;
            _OwnerType = ownerType;
            _TypeMetadata = typeMetadata;
            _ValidateValueCallBack = validateValueCallback;
        }

        /// <summary>
        /// Each call constructs a new instance and appends it without checking the name, so
        /// registering the same name twice yields two independent entries. The caller must keep the
        /// returned object, since it is the only key that SetValue and GetValue accept.
        /// </summary>
        public static DependencyProperty<AnyType> Register(
            string name,
            System.Type propertyType,
            System.Type ownerType,
            PropertyMetadata typeMetadata,
            ValidateValueCallback validateValueCallback)
        {
            DependencyProperty<AnyType> property = new DependencyProperty<AnyType>(name, propertyType, ownerType, typeMetadata, validateValueCallback);
            _ManagedProperties.Add(property);
            return property;
        }
        
        /// <summary>
        /// Stores propertyValue, whatever its type, on the registered entry equal to property. An
        /// unregistered instance or null matches nothing, and the call then does nothing.
        /// </summary>
        public static void SetValue(DependencyProperty<AnyType> property, object propertyValue)
        {
            for (int i = 0; i < _ManagedProperties.Count; i++)
            {
                if (_ManagedProperties[i].Equals(property))
                {
                    _ManagedProperties[i].SetValue(propertyValue);
                }
            }
        }

        /// <summary>
        /// Returns the matching entry's value. It returns null both when property is not registered
        /// and when the stored value is null or was never set, so callers cannot tell those cases
        /// apart.
        /// </summary>
        public static object GetValue(DependencyProperty<AnyType> property)
        {
            for (int i = 0; i < _ManagedProperties.Count; i++)
            {
                if (_ManagedProperties[i].Equals(property))
                {
                    return _ManagedProperties[i].ReadValue();
                }
            }
            return null;
        }
        private void Dispose()
        {
            _ManagedProperties.Remove(this);
        }

        /// <summary>
        /// Runs once per constructed type before its first use, so the list exists before any
        /// Register call.
        /// </summary>
        static DependencyProperty()
        {
            _ManagedProperties = new List<DependencyProperty<AnyType>>();
        }
    }
    public class PropertyMetadata
    {
   
        public PropertyMetadata()
        {
        }
    }
    public class ValidateValueEventArgs : System.EventArgs
    {
        public ValidateValueEventArgs()
        {

        }
    }
    public class ProcessInfo
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public int ProcessID;
        public int ThreadID;
    }
    /// <summary>
    /// The two-argument constructors leave the other member null: (key, value) sets no attachment,
    /// and (key, attachment) sets no value.
    /// </summary>
    public class PropertyItemType
    {
        public string key;
        public string value;
        public object attachment;
        public PropertyItemType(string aKey, string aValue)
        {
            this.key = aKey;
            this.value = aValue;
        }
        public PropertyItemType(string aKey, object anAttachment)
        {
            this.key = aKey;
            this.attachment = anAttachment;
        }
        public PropertyItemType(string aKey, string aValue, object anAttachment)
        {
            this.key = aKey;
            this.value = aValue;
            this.attachment = anAttachment;
        }
    }
}
