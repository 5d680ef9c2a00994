/*
 * Runs a multi-point temperature calibration in which the user presses one button per point, in
 * order. Each press reads an ADC value and a conversion value through the view model and rejects
 * an ADC reading that is not above the previous point's. An accepted point writes its ADC and an
 * offset from point 1's conversion back through WriteValue. Point 1 clears the stored readings,
 * each non-final point hands on to the next button, and the final point resets the buttons and
 * shows a completion dialog.
 */
using Galvevik.Controls;
using Galvevik.ViewModels;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Compression;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Galvevik.Views
{
    /// <summary>
    /// Interaction logic for AdvCalView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:Typesowningdisposablefieldsshoulddispose")]
    public partial class AdvCalView : UserControl
    {
        #region Private_Members
        private float[] calibrationValues = new float[EmbeddedTables.GetInt(139)];
        /// <summary>
        /// Readings for each point, indexed by point number minus one, so a button's Tag must stay
        /// within this table-given length.
        /// </summary>
        private float[] adcReadings = new float[EmbeddedTables.GetInt(42)];
        private float[] conversionReadings = new float[EmbeddedTables.GetInt(42)];
        private int LinearPoint1;
        private int LinearPoint2;
        private int LinearPoint3;
        private int LinearPoint4;
        /// <summary>
        /// Set from the clicked button's Tag on each press. Point 1 starts a cycle, and the point
        /// equal to numberPoints ends it.
        /// </summary>
        private int pointNumber;
        private Nullable<float> previousLinPoint;
        /// <summary>
        /// Null at the start of a cycle, so point 1 is never checked. After that it holds the ADC
        /// of the last accepted non-final point.
        /// </summary>
        private Nullable<float> previousADC;

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily")]
        private bool isLoaded = false;

        /// <summary>
        /// The number of points in one cycle, read on Loaded. It decides which press is the final
        /// one.
        /// </summary>
        int numberPoints;
        /// <summary>
        /// The same object as DataContext, cached on Loaded. The click handler uses both, so clicks
        /// rely on Loaded having run first.
        /// </summary>
        private MainViewModel viewModel;
        #endregion

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal AdvCalView()
        {
            InitializeComponent();

            this.Loaded += NameAdvCalViewLoadedEvent;
        }

#region Events

        /// <summary>
        /// Takes the view model and the number of points of a cycle (the selected temperature
        /// points) when the view is shown, and enables the first point's button when there are any.
        /// The count is TEMP_POINTS_SELECTED (the 5 of DataGridHelper.ComboSetTempPointsNR until
        /// one is chosen), read on Loaded, so a new choice counts from the next time it is shown.
        /// </summary>
        private void NameAdvCalViewLoadedEvent(object sender, RoutedEventArgs e)
        {
            viewModel = (MainViewModel)DataContext;
            numberPoints = Convert.ToInt32(viewModel.TEMP_POINTS_SELECTED.Value);
            btnTempCal1.IsEnabled = numberPoints > 0;
            isLoaded = true;
        }

        /// <summary>
        /// One handler for all point buttons. Which point is being taken comes only from the
        /// sender's Tag, so each button's Tag must hold its 1-based point number.
        /// </summary>
        private async void TempCalButton_Clicked(object sender, RoutedEventArgs e)
        {
            MetroWindow metroWindow;

            ((MainViewModel)DataContext).ClearTraffic();
            ((MainViewModel)DataContext).AllowTraffic();

            var caller = (MaButton)sender;
            pointNumber = Convert.ToInt32(caller.Tag);
            viewModel.WriteLog(string.Format(ResourceLoader.LookupString(9813), caller.Tag), false);

            // Pressing point 1 starts a fresh cycle with new zeroed arrays and a cleared
            // previousADC, so its reading is not compared with an ADC left over from an earlier
            // cycle.
            if (pointNumber == 1)
            {
                conversionReadings = new float[EmbeddedTables.GetInt(42)];
                adcReadings = new float[EmbeddedTables.GetInt(42)];
                previousADC = null;
            }

            // set index for target
            var index = pointNumber - 1;

            // test input
            adcReadings[index] = ((MainViewModel)DataContext).ReadValue(ResourceLoader.LookupString(9836), true);

            // test conversion
            conversionReadings[index] = ((MainViewModel)DataContext).ReadValue(ResourceLoader.LookupString(9849), true);

            if (previousADC.HasValue)
            {
                if (adcReadings[index] <= previousADC)  // the next ADC point must be higher than the previous one
                {
                    var text = string.Format("ADC must work {0} is less/equal to {1}", adcReadings[index], previousADC);
                    // For a rejected point, the dialog runs over a blurred, disabled main grid,
                    // and both are restored once it closes. This pattern requires the main window
                    // to be a Window1.
                    metroWindow = Application.Current.MainWindow as MetroWindow;
                    ((MainViewModel)DataContext).BLUR = EmbeddedTables.GetFloat(17);
                    ((Window1)metroWindow).MainWindowGrid.IsEnabled = false;
                    await metroWindow.ShowMessageAsync(ResourceLoader.LookupString(8614), text, MessageDialogStyle.Affirmative, null);
                    ((MainViewModel)DataContext).BLUR = EmbeddedTables.GetFloat(4);
                    ((Window1)metroWindow).MainWindowGrid.IsEnabled = true;
                    ((MainViewModel)DataContext).GUIColourScheme();
                    // Returning before any write leaves the pressed button enabled and previousADC
                    // unchanged, so the same point can be read again.
                    return;
                }
            }

            // The offset is measured from point 1's conversion reading, so point 1 always gets 0.
            // For example, 12.5 at point 3 against 10.0 at point 1 gives 2.5 times the table
            // factor.
            var offset = (conversionReadings[index] - conversionReadings[0]) * EmbeddedTables.GetFloat(19);
            // Each point writes its ADC to its own register, then writes the offset and a zero
            // into the pair of names the previous point filled. Every case but the last then
            // copies that pair, read back through ReadValue, into the next point's pair.
            switch (index)
            {
                case 0:
                    ((MainViewModel)DataContext).WriteValue("r20", adcReadings[0]);
                    ((MainViewModel)DataContext).WriteValue("r21", offset);
                    ((MainViewModel)DataContext).WriteValue("s0", 0);

                    ((MainViewModel)DataContext).WriteValue("text1", ((MainViewModel)DataContext).ReadValue("r21", true));
                    ((MainViewModel)DataContext).WriteValue("text11", ((MainViewModel)DataContext).ReadValue("s0", true));
                    break;

                case 1:
                    ((MainViewModel)DataContext).WriteValue("r18", adcReadings[1]);
                    ((MainViewModel)DataContext).WriteValue("text1", offset);
                    ((MainViewModel)DataContext).WriteValue("text11", 0);

                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11729), ((MainViewModel)DataContext).ReadValue("text1", true));
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11742), ((MainViewModel)DataContext).ReadValue("text11", true));
                    break;

                case 2:
                    ((MainViewModel)DataContext).WriteValue("r16", adcReadings[2]);
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11729), offset);
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11742), 0);

                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11758), ((MainViewModel)DataContext).ReadValue(ResourceLoader.LookupString(11729), true));
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11763), ((MainViewModel)DataContext).ReadValue(ResourceLoader.LookupString(11742), true));
                    break;

                case 3:
                    ((MainViewModel)DataContext).WriteValue("r14", adcReadings[3]);
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11758), offset);
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11763), 0);

                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11768), ((MainViewModel)DataContext).ReadValue(ResourceLoader.LookupString(11758), true));
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11652), ((MainViewModel)DataContext).ReadValue(ResourceLoader.LookupString(11763), true));
                    break;

                case 4:
                    ((MainViewModel)DataContext).WriteValue("r12", adcReadings[4]);
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11768), offset);
                    ((MainViewModel)DataContext).WriteValue(ResourceLoader.LookupString(11652), 0);
                    break;

                // Points past the fifth write nothing here.
                default:
                    break;
            }

            // disable the pressed button and enable the next one, until the last point is taken
            if (pointNumber != numberPoints)
            {
                caller.IsEnabled = false;

                switch (index)
                {
                    case 0:
                        btnTempCal2.IsEnabled = true;
                        break;

                    case 1:
                        btnTempCal3.IsEnabled = true;
                        break;

                    case 2:
                        btnTempCal4.IsEnabled = true;
                        break;

                    case 3:
                        btnTempCal5.IsEnabled = true;
                        break;

                    // For index 4 or above there is no next button, so only the pressed one is
                    // disabled.
                    default:
                        break;
                }

                // stored to be used above to validate next ADC point is higher
                previousADC = new Nullable<float>(adcReadings[index]);

                // disabling traffic for LCD/speed tracing etc
                ((MainViewModel)DataContext).DisableTraffic();
                ((MainViewModel)DataContext).GUIColourScheme();
            } else
            {
                // enable 'go' button
                btnTempCal1.IsEnabled = numberPoints > 0;

                // disable all except first, again for another CAL cycle
                btnTempCal2.IsEnabled = false;
                btnTempCal3.IsEnabled = false;
                btnTempCal4.IsEnabled = false;
                btnTempCal5.IsEnabled = false;

                // On the final point, the completion dialog uses the same blur-and-disable pattern
                // as the rejection path.
                metroWindow = Application.Current.MainWindow as MetroWindow;
                ((MainViewModel)DataContext).BLUR = EmbeddedTables.GetFloat(17);
                ((Window1)metroWindow).MainWindowGrid.IsEnabled = false;
                // The dialog has an empty body, and the handler resumes only after the user
                // dismisses it.
                await metroWindow.ShowMessageAsync(ResourceLoader.LookupString(11687), string.Empty, MessageDialogStyle.Affirmative, null);
                ((MainViewModel)DataContext).BLUR = EmbeddedTables.GetFloat(4);
                ((Window1)metroWindow).MainWindowGrid.IsEnabled = true;
                ((MainViewModel)DataContext).GUIColourScheme();
            }
        }
        #endregion
    }
}
