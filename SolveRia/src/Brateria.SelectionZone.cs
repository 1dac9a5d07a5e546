using CECommon.Interfaces;
using CECommonUI;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SolveRia
{
    /// <summary>
    /// View model for one recognised word's rectangle over the page image. Sizes and margins shrink
    /// with the rectangle's height once it is 12 or less.
    /// </summary>
    public class SelectionZone : ViewModelBase, IAdornerControl
    {
        public SelectionZone()
        {

        }

        public SelectionZone(double imgWidth, double imgHeight, IAlternative item)
        {
            ImgWidth = imgWidth;
            ImgHeight = imgHeight;
            CurrentAlternative = item;
        }

        #region Properties / Variables
        public Border Rect { get; set; }
        /// <summary>
        /// Saves the X coordinate for drag and drop operations
        /// </summary>
        internal double OriginalLeft { get; set; }
        /// <summary>
        /// Saves the Y coordinate for drag and drop operations
        /// </summary>
        internal double OriginalTop { get; set; }
        /// <summary>
        /// The word that the zone relates to.
        /// </summary>
        public IAlternative CurrentAlternative { get; set; }
        /// <summary>
        /// Returns or sets the image width
        /// </summary>
        public double ImgWidth { get; set; }

        /// <summary>
        /// Returns or sets the image height
        /// </summary>
        public double ImgHeight { get; set; }

        /// <summary>
        /// Returns the font size for the word description
        /// </summary>
        public double FontSizeDescription
        {
            get
            {
                // At a height of 12 or less, the size is half the height, rounded to even: height
                // 9 gives 4 and height 11 gives 6.
                if (Height > 12.0)
                {
                    return 6;
                }
                return (int)Math.Round(Height / 2.0, 0);
            }
        }

        public string FontSizeDescriptionMargin
        {
            get
            {
                if (Height > 12.0)
                {
                    // Height 20 gives a margin of 5, so the string is "5 5 0 0".
                    var m = (int)Math.Round(Height / 4.0, 0);
                    return m.ToString() + " " + m.ToString() + " 0 0";
                }
                return "0 0 0 0";
            }
        }

        /// <summary>
        /// Returns the font size for the word title
        /// </summary>
        public int FontSizeTitle
        {
            get
            {
                if (Height > 12.0)
                {
                    return 5;
                }
                return (int)Math.Round(Height / 2.0, 0);
            }
        }

        /// <summary>
        /// Returns the font size for the word height property
        /// </summary>
        public int FontSizeHeight
        {
            get
            {

                // Adds 2 when the title is larger than 2, otherwise 1: title 5 gives 7 and title 2
                // gives 3.
                return FontSizeTitle + ((FontSizeTitle > 2) ? 2 : 1);
            }
        }

        /// <summary>
        /// Returns the grid margin of the control
        /// </summary>
        public string GridMargin
        {
            get
            {

                // The negative top margin lifts the grid by the title size plus 2: title 5 gives
                // "0 -7 0 0".
                return "0 -" + (FontSizeTitle + 2).ToString() + " 0 0";
            }
        }

        /// <summary>
        /// Returns the position of the line on the top of the control
        /// </summary>
        public string LineMargin
        {
            get
            {
                if (Height > 6.0)
                {
                    return "0 -1 0 0";
                }
                return "0 0 0 0";
            }
        }

        /// <summary>
        /// Returns the height of the line on the top of the control
        /// </summary>
        public int LineHeight
        {
            get
            {
                if (Height > 12.0)
                {
                    return 3;
                }
                // Height 10 gives 2.5, which rounds to even, so 2.
                return (int)Math.Round(Height / 4.0, 0);
            }
        }

        /// <summary>
        /// Returns the corner radius of the control
        /// </summary>
        public string CornerRadius
        {
            get
            {
                if (Height > 12.0)
                {
                    return "0 2 2 2";
                }
                // The top-left corner stays square. Height 9 gives 1.5, rounded to 2, so "0 2 2
                // 2".
                var r = (int)Math.Round(Height / 6.0, 0);
                return $"0 {r} {r} {r}";
            }
        }

        /// <summary>
        /// Returns the border thickness of the header element of the control
        /// </summary>
        public int HeaderBorderthickness
        {
            get
            {
                if (Height > 12.0)
                {
                    return 2;
                }
                // Same value as the corner radius below, so border and corners scale together.
                return (int)Math.Round(Height / 6.0, 0);
            }
        }

        /// <summary>
        /// Returns the corner rediius of the header border element of the control
        /// </summary>
        public string HeaderBorderCornerRadius
        {
            get
            {
                if (Height > 12.0)
                {
                    return "2 2 0 0";
                }
                var r = (int)Math.Round(Height / 6.0, 0);
                return r.ToString() + " " + r.ToString() + " 0 0";
            }
        }

        /// <summary>
        /// Returns the margin of the text box on the backside/hidden side of the control
        /// </summary>
        public string HeaderTextBoxMargin
        {
            get
            {
                if (Height > 3.0)
                {
                    return "-1 -1 -1 -1";
                }
                return "0 -1 -1 -1";
            }
        }

        /// <summary>
        /// Returns the absolute x-position on the image of the word
        /// </summary>
        public virtual double X
        {
            // Zero while the alternative has no line. The setter discards the value; moving the
            // word goes through RegionLocX, which raises the change for X.
            get { return Math.Round(CurrentAlternative.Line != null ? ImgWidth * (CurrentAlternative.Line.Left) : 0); }
            set
            {
            }

        }
        /// <summary>
        /// Returns the absolute y-position on the image of the word
        /// </summary>
        public virtual double Y
        {
            // Zero while the alternative has no line. The setter discards the value; RegionLocY
            // raises the change for Y.
            get { return Math.Round(CurrentAlternative.Line != null ? ImgHeight * (CurrentAlternative.Line.Top) : 0); }
            set
            {
            }
        }
        /// <summary>
        /// Returns or sets the width of the word on the image
        /// </summary>
        public double Width
        {
            get
            {
                // Zero without a line. The setter discards the value; RegionWidth raises the
                // change for Width.
                return Math.Round(CurrentAlternative.Line != null ? ImgWidth * (CurrentAlternative.Line.Width) : 0);
            }
            set
            {
            }
        }
        /// <summary>
        /// Returns or sets the height of the word on the image
        /// </summary>
        public double Height
        {
            get
            {

                // Zero without a line. The setter discards the value; RegionHeight raises the
                // change for Height. Every font and margin property above depends on this value.
                return Math.Round(CurrentAlternative.Line != null ? ImgHeight * (CurrentAlternative.Line.Height) : 0);
            }
            set
            {
            }
        }
        /// <summary>
        /// Returns or sets the recognition confidence of the word
        /// </summary>
        public double Confidence
        {
            get { return CurrentAlternative.Confidence; }
            // The value is truncated, not rounded: 79.9 is stored as 79.
            set { CurrentAlternative.Confidence = (int)value; }
        }
        /// <summary>
        /// Returns or sets the color that the selection rectangle should have
        /// </summary>
        public SolidColorBrush Color
        {
            get
            {
                // Priority order: selected or hovered first, then a failed validation, then
                // confidence. 80 and above is grey, 50 to 79 is blue, and below 50 is orange.
                if (IsSelected || IsActive)
                {
                    return new SolidColorBrush(Palette.Instance.GreenLightTransparent);
                }

                if ((!CurrentAlternative.IsValidationValid) || CurrentAlternative.IsValidationZoneInvalid)
                {
                    return new SolidColorBrush(Palette.Instance.RedLightTransparent);
                }

                if (CurrentAlternative.Confidence >= 80)
                {
                    return new SolidColorBrush(Palette.Instance.GreyLightTransparent);
                }
                else if (CurrentAlternative.Confidence >= 50)
                {
                    return new SolidColorBrush(Palette.Instance.BlueLightTransparent);
                }
                else if (CurrentAlternative.Confidence < 50)
                {
                    return new SolidColorBrush(Palette.Instance.OrangeLightTransparent);
                }
                else
                {
                    return new SolidColorBrush(Palette.Instance.GreyLightTransparent);
                }
            }
        }
        /// <summary>
        /// Returns or sets the color of the selection rectangle border
        /// </summary>
        public SolidColorBrush BorderColor
        {
            get
            {
                // Same priority and bands as Color, so fill and border always agree.
                if (IsSelected || IsActive)
                {
                    return new SolidColorBrush(Palette.Instance.GreenDark);
                }

                if ((!CurrentAlternative.IsValidationValid) || CurrentAlternative.IsValidationZoneInvalid)
                {
                    return new SolidColorBrush(Palette.Instance.RedDark);
                }

                if (CurrentAlternative.Confidence >= 80)
                {
                    return new SolidColorBrush(Palette.Instance.GreyDark);
                }
                else if (CurrentAlternative.Confidence >= 50)
                {
                    return new SolidColorBrush(Palette.Instance.BlueDark);
                }
                else if (CurrentAlternative.Confidence < 50)
                {
                    return new SolidColorBrush(Palette.Instance.OrangeDark);
                }
                else
                {
                    return new SolidColorBrush(Palette.Instance.GreyDark);
                }
            }
        }
        /// <summary>
        /// Determines whether the current rectangle is active; i.e. hovered over with the cursor
        /// </summary>
        public bool IsActive { get; set; }

        private bool isSelected = false;
        /// <summary>
        /// This property is set to true when the item is selected, or you start typing something in the first control,
        /// Allthough this property could be linked to the item.Selected property, working with MVVM is much easier this way, 
        /// otherwise the windows drag and resize control would cause an event storm on the items own animation
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Color and BorderColor are notified as well, because both depend on IsSelected.
                if (value != isSelected)
                {
                    isSelected = value;
                    OnPropertyChanged("IsSelected");
                    OnPropertyChanged("BorderColor");
                    OnPropertyChanged("Color");
                }
            }
        }

        private Point connectorHotspot;

        /// <summary>
        /// Returns or sets the position of the connecting dot on the selection rectangle
        /// </summary>
        public Point ConnectorHotspot
        {
            get
            {
                return connectorHotspot;
            }
            set
            {
                // Setting the same point again raises no change notification.
                if (connectorHotspot == value)
                {
                    return;
                }

                connectorHotspot = value;
                this.OnPropertyChanged("ConnectorHotspot");
            }
        }

        private string zoneName;
        public string ZoneName
        {
            get
            {
                return zoneName;
            }
            set
            {
                zoneName = value;
                OnPropertyChanged("ZoneName");
            }
        }

        public double RegionLocX
        {
            get
            {
                return CurrentAlternative.Line.Left;
            }
            set
            {
                // The new value is written to the line's first word, while the getter reads the
                // line. First() throws when the line has no words.
                CurrentAlternative.Line.Words.First().Left = value;
                // Keeps left plus width within 100: moving the left edge to 70 shrinks a width of
                // 40 to 30.
                if (CurrentAlternative.Line.Width > 100 - value)
                {
                    RegionWidth = 100 - value;
                }
                OnPropertyChanged("RegionLocX");
                OnPropertyChanged("X");
            }
        }

        public double RegionLocY
        {
            get
            {
                return CurrentAlternative.Line.Top;
            }
            set
            {
                CurrentAlternative.Line.Words.First().Top = value;
                // Keeps top plus height within 100 in the same way.
                if (CurrentAlternative.Line.Height > 100 - value)
                {
                    RegionHeight = (100 - value);
                }
                OnPropertyChanged("RegionLocY");
                OnPropertyChanged("Y");
            }
        }

        public double RegionWidth
        {
            get
            {
                return CurrentAlternative.Line.Width;
            }
            set
            {
                // A width that would pass 100 is dropped, not clamped. The change is still raised,
                // so bound controls reread the old value.
                if (value <= 100 - CurrentAlternative.Line.Left)
                {
                    CurrentAlternative.Line.Words.First().Width = value;
                }
                OnPropertyChanged("RegionWidth");
                OnPropertyChanged("Width");
            }
        }

        public double RegionHeight
        {
            get
            {
                return CurrentAlternative.Line.Height;
            }
            set
            {
                // A height that would pass 100 is dropped, and the change is still raised.
                if (value <= 100 - CurrentAlternative.Line.Top)
                {
                    CurrentAlternative.Line.Words.First().Height = value;
                }
                OnPropertyChanged("RegionHeight");
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// Raises every geometry property, so the bound rectangle rereads position and size from
        /// the line.
        /// </summary>
        public void RefreshZone()
        {            
                OnPropertyChanged("RegionHeight");
                OnPropertyChanged("Height");
                OnPropertyChanged("RegionWidth");
                OnPropertyChanged("Width");
                OnPropertyChanged("RegionLocX");
                OnPropertyChanged("X");
                OnPropertyChanged("RegionLocY");
                OnPropertyChanged("Y");
        }
        #endregion
    }

}
