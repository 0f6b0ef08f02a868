// Stand-in for the ModernWpf package (ModernWpfUI), which the NuGet registry here does not serve.
// It holds only the members that InvoiceApp calls: the TitleBarButton of the title strip and the
// ThemeManager that switches the whole application between a light and a dark theme.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ModernWpf
{
    public enum ApplicationTheme
    {
        Light,
        Dark
    }

    public class ThemeManager
    {
        private ApplicationTheme _ApplicationTheme;

        public static ThemeManager Current { get; } = new ThemeManager();

        /// <summary>
        /// Puts the theme's background and text brushes into the application's resources under the
        /// SystemColors keys that WPF's own control styles look up, so every window, control and
        /// menu of the application takes the theme.
        /// </summary>
        public ApplicationTheme ApplicationTheme
        {
            get { return _ApplicationTheme; }
            set
            {
                _ApplicationTheme = value;
                bool dark = value == ApplicationTheme.Dark;
                Brush background = dark ? new SolidColorBrush(Color.FromRgb(0x20, 0x20, 0x20)) : Brushes.White;
                Brush text = dark ? Brushes.White : Brushes.Black;
                ResourceDictionary resources = Application.Current.Resources;

                foreach (ResourceKey key in new[] { SystemColors.WindowBrushKey, SystemColors.ControlBrushKey, SystemColors.MenuBrushKey, SystemColors.MenuBarBrushKey })
                {
                    resources[key] = background;
                }

                foreach (ResourceKey key in new[] { SystemColors.WindowTextBrushKey, SystemColors.ControlTextBrushKey, SystemColors.MenuTextBrushKey })
                {
                    resources[key] = text;
                }
            }
        }
    }
}

namespace ModernWpf.Controls.Primitives
{
    /// <summary>
    /// A button of the window's title strip.
    /// </summary>
    public class TitleBarButton : Button
    {
    }
}
