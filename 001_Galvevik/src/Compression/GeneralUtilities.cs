/*
 * Extension and static helpers shared across the program: value checks, zero-padding and number
 * formatting, conversions between hex strings, System.Drawing colours and WPF brushes, opacity
 * animations, and a walk up the WPF element trees. The methods stand alone except SetBrushOpacity,
 * which goes through SetColorOpacity. The two animation helpers start on the UI thread and hand
 * their delayed step to a background task that returns to the element's dispatcher.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using Color = System.Drawing.Color;

namespace Compression
{
	internal static class GeneralUtilities
	{
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

		[DllImport("user32.dll")]
		internal static extern bool LockWindowUpdate(IntPtr hWndLock);

		/// <summary>
		/// True when any candidate Equals the value, and false when there are no candidates. Equals
		/// is called on the value, so a null reference value throws NullReferenceException unless
		/// candidates is empty.
		/// </summary>
		internal static bool ContainsValue<T>(this T value, params T[] candidates)
		{
			return candidates.Any((T f) => value.Equals(f));
		}

		/// <summary>
		/// Prepends twelve zeros and keeps the last length characters. Example: "42" with length 5
		/// gives "00042", while "123456" with length 4 gives "3456", cut from the left.
		/// </summary>
		internal static string PadZeros(this string text, int length)
		{
			string padded = "000000000000" + text;
			return padded.Substring(Math.Max(0, padded.Length - length));
		}

		/// <summary>
		/// Cuts to maxLength first, then left-pads with '0' to width. Example: "12345" with width 6
		/// and maxLength 3 gives "000123".
		/// </summary>
		internal static string TruncateAndPad(this string text, int width, int maxLength)
		{
			return text.Substring(0, Math.Min(text.Length, maxLength)).PadLeft(width, '0');
		}

		/// <summary>
		/// Formats with thousands grouping in the current culture, so 1234567 becomes "1,234,567"
		/// under en-US. Any other type name returns an empty string.
		/// </summary>
		internal static string FormatWith(object value, string typeName)
		{
			string text = "";
			switch (typeName)
			{
				case "Int8":
				case "Int16":
				case "Int32":
				case "Int64":
					text = Convert.ToInt64(value).ToString("##,##0");
					break;
				case "UInt8":
				case "UInt16":
				case "UInt32":
				case "UInt64":
					text = Convert.ToUInt64(value).ToString("##,##0");
					break;
			}
			return text;
		}

		/// <summary>
		/// Parses the string as a hexadecimal ARGB value, so the first two of eight digits are
		/// alpha: "FF0000FF" is opaque blue, and six digits such as "00FF00" leave alpha at 0. A
		/// leading '#' or "0x" makes int.Parse throw.
		/// </summary>
		internal static Color ToColor(this string hex)
		{
			return Color.FromArgb(int.Parse(hex, System.Globalization.NumberStyles.HexNumber));
		}

		/// <summary>
		/// Copies the brush's colour into a System.Drawing colour, scales it with SetColorOpacity
		/// and returns a new brush; the given brush is not modified.
		/// </summary>
		internal static SolidColorBrush SetBrushOpacity(SolidColorBrush brush, float factor)
		{
			Color adjusted = SetColorOpacity(Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B), factor);
			return new SolidColorBrush(System.Windows.Media.Color.FromArgb(adjusted.A, adjusted.R, adjusted.G, adjusted.B));
		}

		internal static Color SetColorOpacity(Color color, float factor)
		{
			// All four channels, colour as well as alpha, are scaled: 255 * (c * factor / 255)
			// reduces to c * factor, rounded. Example: A 200 and R 100 with factor 0.5 give 100
			// and 50. Results above 255 are capped, so factor 2 turns R 200 into 255.
			int alpha = (int)Math.Round(Convert.ToDouble(255) * Convert.ToDouble((color.A * factor) / 255f));
			int red = (int)Math.Round(Convert.ToDouble(255) * Convert.ToDouble((color.R * factor) / 255f));
			int green = (int)Math.Round(Convert.ToDouble(255) * Convert.ToDouble((color.G * factor) / 255f));
			int blue = (int)Math.Round(Convert.ToDouble(255) * Convert.ToDouble((color.B * factor) / 255f));
			if (red > 255)
			{
				red = 255;
			}
			if (green > 255)
			{
				green = 255;
			}
			if (blue > 255)
			{
				blue = 255;
			}
			if (alpha > 255)
			{
				alpha = 255;
			}
			return Color.FromArgb(alpha, red, green, blue);
		}

		public static void ResetAnimations(this UIElement element)
		{
			element.Focus();
		}

		public static Brush ToBrush(this Color color)
		{
			return new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
		}

		/// <summary>
		/// Fades in to the given opacity over fadeTime. A background task then sleeps for
		/// displayTime, counted from the start of the fade-in, and fades back to 0 on the element's
		/// dispatcher. Visibility stays Visible afterwards, so the element still takes part in
		/// layout.
		/// </summary>
		public static void ShowTemporarily(this UIElement element, double opacity, TimeSpan fadeTime, TimeSpan displayTime)
		{
			element.Visibility = Visibility.Visible;
			DoubleAnimation animation = new DoubleAnimation(opacity, fadeTime);
			element.BeginAnimation(UIElement.OpacityProperty, animation);
			Task.Factory.StartNew(delegate
			{
				Thread.Sleep(displayTime);
				element.Dispatcher.Invoke(delegate
				{
					DoubleAnimation animation2 = new DoubleAnimation(0.0, fadeTime);
					element.BeginAnimation(UIElement.OpacityProperty, animation2);
				});
			});
		}

		public static void AnimateVisibility(this UIElement element, TimeSpan duration, TimeSpan delay)
		{
			element.Visibility = Visibility.Visible;
			// Opacity drops to 0 at once, then fades in over duration after the delay.
			DoubleAnimation animation = new DoubleAnimation(0.0, TimeSpan.FromMilliseconds(0.0));
			element.BeginAnimation(UIElement.OpacityProperty, animation);
			// The wait runs on a pool thread so the UI thread is not blocked, and the animation is
			// started through the element's dispatcher because the element belongs to that thread.
			Task.Factory.StartNew(delegate
			{
				Thread.Sleep(delay);
				element.Dispatcher.Invoke(delegate
				{
					DoubleAnimation animation2 = new DoubleAnimation(1.0, duration);
					element.BeginAnimation(UIElement.OpacityProperty, animation2);
				});
			});
		}

		/// <summary>
		/// Walks up from the element itself, taking the visual parent for a Visual or Visual3D and
		/// the logical parent otherwise or when that is null. It returns the first node that is an
		/// instance of type, or the first parent whose runtime type name equals typeName (returned
		/// without the type check), or null once no parent is found. typeName is never tested
		/// against the starting element.
		/// </summary>
		public static DependencyObject FindAncestor(this DependencyObject element, string typeName, Type type)
		{
			while (element != null)
			{
				if (type != null && type.IsInstanceOfType(element))
				{
					return element;
				}
				DependencyObject dependencyObject = (element is Visual || element is Visual3D) ? VisualTreeHelper.GetParent(element) : null;
				if (dependencyObject == null)
				{
					dependencyObject = LogicalTreeHelper.GetParent(element);
				}
				if (typeName != null && dependencyObject?.GetType().Name == typeName)
				{
					element = dependencyObject;
					break;
				}
				element = dependencyObject;
			}
			return element;
		}
	}
}
