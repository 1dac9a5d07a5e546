using System.Windows.Media;

namespace SolveRia
{
  /// <summary>
  /// Single shared instance holding the application colours. App.OnStartup sets the accent colour
  /// from Templates.xaml; the zone colours are fixed.
  /// </summary>
  public class Palette
  {
    private static readonly Palette instance = new Palette();

    public static Palette Instance
    {
      get { return instance; }
    }

    public Color SolidColorAccent1 { get; set; }

    // Zone colours: light and transparent for the area, dark for the border.
    public Color GreenLightTransparent { get; } = Color.FromArgb(0x40, 0x00, 0xC0, 0x00);
    public Color RedLightTransparent { get; } = Color.FromArgb(0x40, 0xE6, 0x1E, 0x26);
    public Color GreyLightTransparent { get; } = Color.FromArgb(0x40, 0x80, 0x80, 0x80);
    public Color BlueLightTransparent { get; } = Color.FromArgb(0x40, 0x25, 0xA0, 0xDA);
    public Color OrangeLightTransparent { get; } = Color.FromArgb(0x40, 0xFF, 0x8C, 0x00);
    public Color GreenDark { get; } = Color.FromRgb(0x00, 0x64, 0x00);
    public Color RedDark { get; } = Color.FromRgb(0x8B, 0x00, 0x00);
    public Color GreyDark { get; } = Color.FromRgb(0x40, 0x40, 0x40);
    public Color BlueDark { get; } = Color.FromRgb(0x1D, 0x7F, 0xAE);
    public Color OrangeDark { get; } = Color.FromRgb(0xC0, 0x60, 0x00);
  }
}
