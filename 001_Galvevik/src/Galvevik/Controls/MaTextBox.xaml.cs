/*
 * Provides a WPF text box for string, integer, unsigned, float or hex input that checks values
 * against an inclusive MinValue..MaxValue range. Each check is reported through the bubbling
 * ValidationError routed event. OnTextChanged re-checks on every edit, using the parsed number or,
 * for String and General, the text length. A listener can answer with ShowError, which turns the
 * text white and later restores it. On Enter the box checks again and, if that passes and the main
 * view model has a SelectedObject, writes the text by reflection along its ObjectProperty
 * DataContext's path, then moves focus on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Galvevik.ViewModels;
using MahApps.Metro.Controls;
using System.Windows.Shell;
using System.Globalization;

namespace Galvevik.Controls
{
    /// <summary>
    /// Interaction logic for MaTextBox.xaml
    /// </summary>
    public partial class MaTextBox : TextBox
    {
        /// <summary>
        /// True while savedState holds no pending brush. It starts true so the first
        /// ShowError(true) saves the Foreground, turns false on that call, and goes back to true on
        /// ShowError(false).
        /// </summary>
        private bool flipFlop;
        /// <summary>
        /// Holds the Foreground saved by the first ShowError(true) since the last ShowError(false),
        /// which restores exactly this brush.
        /// </summary>
        private Brush savedState;

        // Setup Identifiers
        static MaTextBox()
        {
            // Registered without metadata, so each property starts at its type's default: null
            // AllowedCharacters, General (the first enum member), 0 for both bounds and false for
            // both flags.
            AllowedCharactersProperty = DependencyProperty.Register("AllowedCharacters", typeof(string), typeof(MaTextBox));
            InputValueTypeProperty = DependencyProperty.Register("InputValueType", typeof(InputDataTypes), typeof(MaTextBox));
            MaxValueProperty = DependencyProperty.Register("MaxValue", typeof(float), typeof(MaTextBox));
            MinValueProperty = DependencyProperty.Register("MinValue", typeof(float), typeof(MaTextBox));
            UseErrorColorProperty = DependencyProperty.Register("UseErrorColor", typeof(bool), typeof(MaTextBox));
            UseValidationProperty = DependencyProperty.Register("UseValidation", typeof(bool), typeof(MaTextBox));
            // Bubbling lets a parent panel or window handle errors from every box inside it with
            // one handler.
            ValidationErrorEvent = EventManager.RegisterRoutedEvent("ValidationError", RoutingStrategy.Bubble,
                typeof(ValidationRoutedEventHandler), typeof(MaTextBox));
        }

        public MaTextBox()
        {
            flipFlop = true;
            KeyDown += TextBox_KeyEnterUpdate;
        }

        #region ValidationError



        #endregion
        #region Custom Events

        /// <summary>
        /// Add support for catching the event
        /// </summary>
        public event ValidationRoutedEventHandler ValidationError
        {
            add
            {
                AddHandler(ValidationErrorEvent, value);
            }
            remove
            {
                RemoveHandler(ValidationErrorEvent, value);
            }
        }

        #endregion
        #region Custom Methods
        private void RaiseErrorEvent(bool validated, string message)
        {
            //Fire Error Event to any listning objects
            var args = new ValidationErrorEventArgs(ValidationErrorEvent, validated, message);
            // Handlers run before RaiseEvent returns. A passing check is raised too, with
            // validated true and an empty message, which is how listeners learn to clear a shown
            // error.
            RaiseEvent(args);
        }

        /// <summary>
        /// Filter User Input so that only acceptable keys get processed
        /// </summary>
        private void Filter(TextCompositionEventArgs e)
        {

            // This runs before the character reaches the text, so the clearing event fires first.
            // OnTextChanged then re-checks the new text and may fail again: typing 5 after 9 with
            // range 0..10 first clears, then fails on 95.
            if (InputValueType == InputDataTypes.Float)
            {
                //Remove Text Error
                e.Handled = false;
                RaiseErrorEvent(true, string.Empty);
                return;
            }

            // Integer, UInt32, Hex and String input pass through here without raising anything;
            // their range errors come from OnTextChanged.
            if (InputValueType == InputDataTypes.Integer ||
                InputValueType == InputDataTypes.UInt32 ||
                InputValueType == InputDataTypes.Hex)
            {
                e.Handled = false;
                return;
            }

            if (InputValueType == InputDataTypes.String)
            {
                e.Handled = false;
                return;
            }

            //Pass Grand
            e.Handled = false;
        }

        /// <summary>
        /// Event to open a custom box for data entry
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        /// <summary>
        /// Called when a key is pressed
        /// </summary>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Marking the preview handled stops the following TextInput, so a read-only box takes
            // no typed character; editable boxes go through Filter, which leaves input unhandled.
            base.OnPreviewTextInput(e);

            //Check for control
            if (!IsReadOnly)
                //Filter
                Filter(e);
            else
                e.Handled = true;
        }

        /// <summary>
        /// Text Change Check
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // Integer values are checked only with UseValidation on and non-empty text. Text that
            // int.TryParse rejects, such as "-" or "12a", raises nothing, so the last reported
            // state stays. With bounds 0 and 100, "150" fails because 150 > 100.
            if (InputValueType == InputDataTypes.Integer)
            {
                if (UseValidation && Text.Length > 0)
                {
                    int val32 = 0;
                    float min = Convert.ToSingle(MinValue),
                        max = Convert.ToSingle(MaxValue);

                    if (int.TryParse(Text, out val32))
                    {
                        //Validation    
                        if (val32 < min || val32 > max)
                            RaiseErrorEvent(false,
                            "Value outside acceptable range(" + min + "...." + max + ")");
                        else
                            RaiseErrorEvent(true, string.Empty);
                    }
                }
                base.OnTextChanged(e);
                return;
            }
            // Works like the Integer branch but parses as UInt32, so text with a leading minus
            // sign never parses and raises nothing.
            if (InputValueType == InputDataTypes.UInt32)
            {
                if (UseValidation && Text.Length > 0)
                {
                    UInt32 val32 = 0;
                    float min = Convert.ToSingle(MinValue),
                        max = Convert.ToSingle(MaxValue);

                    if (UInt32.TryParse(Text, out val32))
                    {
                        //Validation    
                        if (val32 < min || val32 > max)
                            RaiseErrorEvent(false,
                            "Value outside acceptable range(" + min + "...." + max + ")");
                        else
                            RaiseErrorEvent(true, string.Empty);
                    }
                }
                base.OnTextChanged(e);
                return;
            }
            // float.TryParse here uses the current culture, so whether "1.5" or "1,5" reads as one
            // and a half depends on the system number format.
            if (InputValueType == InputDataTypes.Float)
            {
                if (UseValidation && Text.Length > 0)
                {
                    float val = 0;

                    float min = Convert.ToSingle(MinValue),
                        max = Convert.ToSingle(MaxValue);

                    if (float.TryParse(Text, out val))
                    {
                        //Validation    
                        if (val < min || val > max)
                            RaiseErrorEvent(false, "Value outside range(" + min + "...." + max + ")");
                        else
                            RaiseErrorEvent(true, string.Empty);
                    }
                }
                base.OnTextChanged(e);
                return;
            }
            // Hex is checked whenever the text is non-empty, whatever UseValidation says.
            // NumberStyles.HexNumber takes digits without a "0x" prefix: with bounds 0 and 100,
            // "FF" parses to 255 and fails, while "0xFF" does not parse and raises nothing.
            if (InputValueType == InputDataTypes.Hex)
            {
                if (Text.Length > 0)
                {
                    uint val = 0;

                    float min = Convert.ToSingle(MinValue),
                        max = Convert.ToSingle(MaxValue);

                    if (uint.TryParse(Text, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out val))
                    {
                        //Validation    
                        if (val < min || val > max)
                            RaiseErrorEvent(false, "Value outside range(" + min + "...." + max + ")");
                        else
                            RaiseErrorEvent(true, string.Empty);
                    }
                }
                base.OnTextChanged(e);
                return;
            }
            // String and General compare the text length, not its content, with no UseValidation
            // gate. With bounds 2 and 5, "abcdef" (length 6) fails and "abc" passes; with both
            // bounds left at 0, any non-empty text fails.
            if (Text.Length > 0)
            {
                //Validation    
                if (Text.Length < MinValue || Text.Length > MaxValue)
                    RaiseErrorEvent(false,
                        "Value outside range(" + MinValue + "...." + MaxValue + ")");
                else
                    RaiseErrorEvent(true, string.Empty);
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Flip/Flop the Error state
        /// </summary>
        public void ShowError(bool state)
        {
            // Saving only while flipFlop is true keeps repeated error calls from storing the white
            // brush. With black text, the calls true, true, false end black again. A false call
            // before any true call assigns savedState as it stands, which is null on a new box.
            if (state)
            {
                //Error should be shown
                if (flipFlop)
                    savedState = Foreground;
                flipFlop = false;
                // With UseErrorColor off, the saved state still changes but the text keeps its
                // colour.
                if (UseErrorColor)
                {
                    Foreground = new SolidColorBrush(Colors.White);
                }
            }
            else
            {
                //Restore state
                Foreground = savedState;
                flipFlop = true;
            }
        }

        /// <summary>
        ///  Capture the Enter key so that we can update the value in the system
        /// </summary>
        public void TextBox_KeyEnterUpdate(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && !IsReadOnly)
            {
                // This empty-text guard applies only when UseValidation has a local value and it
                // is true; Enter is then consumed and nothing is written.
                if (IsDependencyPropertySet("UseValidation"))
                    if (UseValidation && (Text == null || Text.Length <= 0))
                    {
                        e.Handled = true;
                        return;
                    }

                // Perform validation on current text
                if ((((InputValueType == InputDataTypes.Float ||
                    InputValueType == InputDataTypes.Integer ||
                    InputValueType == InputDataTypes.Hex ||
                    InputValueType == InputDataTypes.UInt32) && float.TryParse(Text, out float value) && value >= MinValue && value <= MaxValue) ||
                     (InputValueType == InputDataTypes.String && Text.Length >= MinValue && Text.Length <= MaxValue)) &&
                    ((MainViewModel)Application.Current.MainWindow.DataContext).SelectedObject != null)
                {
                    //If user wishes to always update value
                    if (IsDependencyPropertySet("UseValidation"))
                        if (!UseValidation) return;

                    //Update property grid and move focus to next property
                    var objProp = (ObjectProperty)DataContext;

                    SetProperty(objProp.GetMethodPath(), Text);

                    //Move to default MainWindow
                    if (Keyboard.FocusedElement != null)
                        (Keyboard.FocusedElement as UIElement).MoveFocus(
                            new TraversalRequest(FocusNavigationDirection.Next));

                    e.Handled = true;

                    return;
                }
                // Out-of-range or unreadable input also consumes Enter and leaves the text in place
                // for correction.
                e.Handled = true;
            }
        }

        /// <summary>
        /// True when the named dependency property of this box has a value of its own, set in
        /// XAML or code, rather than its default.
        /// </summary>
        private bool IsDependencyPropertySet(string name)
        {
            var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromName(name, typeof(MaTextBox), typeof(MaTextBox));
            // A binding counts as set, because ReadLocalValue returns its expression object; a
            // style setter or the registered default does not. The name must match a registered
            // property, or the null descriptor throws.
            return ReadLocalValue(descriptor.DependencyProperty) != DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Writes text to the property at path (dot-separated) of the view model's SelectedObject,
        /// converted to the property's type.
        /// </summary>
        private void SetProperty(string path, string text)
        {
            object target = ((MainViewModel)Application.Current.MainWindow.DataContext).SelectedObject;
            // For the path "Limits.Max", the loop reads SelectedObject.Limits, and Max is then set
            // on that object. Convert.ChangeType turns text such as "12" into Max's type using
            // current-culture formats. An unknown name yields a null PropertyInfo and throws; text
            // that will not convert throws out of the Enter handler.
            string[] names = path.Split('.');
            for (int i = 0; i < names.Length - 1; i++)
                target = target.GetType().GetProperty(names[i]).GetValue(target);
            var property = target.GetType().GetProperty(names[names.Length - 1]);
            property.SetValue(target, Convert.ChangeType(text, property.PropertyType, CultureInfo.CurrentCulture));
        }

        #endregion
        #region Properties

        /// <summary>
        /// Assigned in the static constructor, which runs before any instance exists, so the
        /// wrappers below always see registered properties.
        /// </summary>
        public static readonly DependencyProperty AllowedCharactersProperty;
        public static readonly DependencyProperty InputValueTypeProperty;
        public static readonly DependencyProperty MaxValueProperty;
        public static readonly DependencyProperty MinValueProperty;
        public static readonly DependencyProperty UseErrorColorProperty;
        public static readonly DependencyProperty UseValidationProperty;
        public static readonly RoutedEvent ValidationErrorEvent;

        public string AllowedCharacters
        {
            get { return (string)GetValue(AllowedCharactersProperty); }
            set { SetValue(AllowedCharactersProperty, value); }
        }
        public InputDataTypes InputValueType
        {
            get { return (InputDataTypes)GetValue(InputValueTypeProperty); }
            set { SetValue(InputValueTypeProperty, value); }
        }
        public float MaxValue
        {
            get { return (float)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
        /// <summary>
        /// Both bounds are inclusive in every check: a value or length equal to MinValue or
        /// MaxValue passes.
        /// </summary>
        public float MinValue
        {
            get { return (float)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }
        public bool UseErrorColor
        {
            get { return (bool)GetValue(UseErrorColorProperty); }
            set { SetValue(UseErrorColorProperty, value); }
        }
        /// <summary>
        /// Gates the Integer, UInt32 and Float checks in OnTextChanged and the Enter handler; the
        /// Hex and length checks run without it.
        /// </summary>
        public bool UseValidation
        {
            get { return (bool)GetValue(UseValidationProperty); }
            set { SetValue(UseValidationProperty, value); }
        }

        #endregion
        #region Enums and Sub Classes

        /// <summary>
        /// Carries one check's outcome: validated true with an empty message on a pass, false with
        /// a range message on a failure.
        /// </summary>
        public class ValidationErrorEventArgs : RoutedEventArgs
        {
            private readonly string errorMessage;

            public ValidationErrorEventArgs(RoutedEvent routedEvent, bool validated, string message)
                : base(routedEvent)
            {
                errorMessage = message;
                isValidated = validated;
            }

            public string message
            {
                get { return errorMessage; }
            }

            private readonly bool isValidated;

            public bool validated
            {
                get { return isValidated; }
            }
        }

        #endregion
        /// <summary>
        /// A property of the selected object as a property grid row shows it; the row is the
        /// DataContext of its text box.
        /// </summary>
        public class ObjectProperty
        {
            /// <summary>
            /// Dot-separated path of the property below the selected object, e.g. "Limits.Max".
            /// </summary>
            public string Path { get; set; }

            /// <summary>
            /// Returns Path unchanged; SetProperty splits it on dots, so a null Path throws there.
            /// </summary>
            public string GetMethodPath()
            {
                return Path;
            }
        }

        #region public enum InputDataTypes

        /// <summary>
        /// General is 0, so it is the value of any box whose InputValueType is never set, and such
        /// boxes get the length check in OnTextChanged.
        /// </summary>
        public enum InputDataTypes
        {
            General,
            String,
            Integer,
            UInt32,
            Float,
            Hex
        }

        #endregion

        #region public delegate void ValidationRoutedEventHandler(object sender, ValidationErrorEventArgs e);

        public delegate void ValidationRoutedEventHandler(object sender, ValidationErrorEventArgs e);

        #endregion
    }
}
