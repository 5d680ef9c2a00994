using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Galvevik
{
    internal enum StoryboardType
    {
        ColorTo,
    }

    /// <summary>
    /// How a fade runs: whether it fades in, fades out and keeps its end value.
    /// </summary>
    internal sealed class FadePackage
    {
        internal bool FadeIn, FadeOut, HoldEnd;

        internal FadePackage(bool fadeIn, bool fadeOut, bool holdEnd)
        {
            FadeIn = fadeIn;
            FadeOut = fadeOut;
            HoldEnd = holdEnd;
        }
    }

    internal static class Animations
    {
        /// <summary>
        /// A storyboard named name that fades the Background of the element it is begun on to
        /// toColor (from fromColor when given) over duration.
        /// </summary>
        internal static Storyboard _CannedStoryboard(string name, SolidColorBrush toColor, SolidColorBrush fromColor, Duration duration)
        {
            var animation = new ColorAnimation(toColor.Color, duration);
            if (fromColor != null) animation.From = fromColor.Color;
            Storyboard.SetTargetProperty(animation, new PropertyPath("(Control.Background).(SolidColorBrush.Color)"));
            var storyboard = new Storyboard { Name = name };
            storyboard.Children.Add(animation);
            return storyboard;
        }

        /// <summary>
        /// Adds a colour fade from fromColor to toColor to a storyboard that is already loaded;
        /// without a storyboard there is nothing to add to.
        /// </summary>
        internal static void _ColorLoadedStoryBoard(StoryboardType type, SolidColorBrush fromColor, SolidColorBrush toColor, Duration duration, Storyboard storyboard, FadePackage fadePack)
        {
            if (storyboard == null) return;
            var animation = new ColorAnimation(fromColor.Color, toColor.Color, duration)
            {
                FillBehavior = fadePack.HoldEnd ? FillBehavior.HoldEnd : FillBehavior.Stop
            };
            Storyboard.SetTargetProperty(animation, new PropertyPath("(Control.Background).(SolidColorBrush.Color)"));
            storyboard.Children.Add(animation);
        }
    }
}
