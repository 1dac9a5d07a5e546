/*
 * Application-wide colour set exposed through the single static Instance and filled from theme
 * resources at startup. Each setter raises PropertyChanged with the property's name only when the
 * colour actually changes. For example, assigning the same header colour twice notifies listeners
 * once.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace CEImportUI
{
  public class Palette : INotifyPropertyChanged
  {
    /// <summary>
    /// Created by the static initializer and never replaced.
    /// </summary>
    private static readonly Palette instance = new Palette();

    public event PropertyChangedEventHandler PropertyChanged;

    private Color solidColorHeader1;
    private Color solidColorHeader2;
    private Color solidColorBackground;
    private Color solidColorAccent1;

    /// <summary>
    /// The null check skips raising the event when nothing has subscribed.
    /// </summary>
    private void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    public static Palette Instance
    {
      get
      {
        return instance;
      }
    }
    public Color SolidColorHeader1
    {
      get { return this.solidColorHeader1; }
      set
      {
        if (value != this.solidColorHeader1)
        {
          this.solidColorHeader1 = value;
          OnPropertyChanged("SolidColorHeader1");
        }
      }
    }
    public Color SolidColorHeader2
    {
      get { return this.solidColorHeader2; }
      set
      {
        if (value != this.solidColorHeader2)
        {
          this.solidColorHeader2 = value;
          OnPropertyChanged("SolidColorHeader2");
        }
      }
    }
    public Color SolidColorBackground
    {
      get { return this.solidColorBackground; }
      set
      {
        if (value != this.solidColorBackground)
        {
          this.solidColorBackground = value;
          OnPropertyChanged("SolidColorBackground");
        }
      }
    }
    public Color SolidColorAccent1
    {
      get { return this.solidColorAccent1; }
      set
      {
        if (value != this.solidColorAccent1)
        {
          this.solidColorAccent1 = value;
          OnPropertyChanged("SolidColorAccent1");
        }
      }
    }
  }
}
