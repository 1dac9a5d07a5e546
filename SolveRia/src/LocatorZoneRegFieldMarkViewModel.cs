/*
 * Places a registration point inside its zone. X and Y are redefined to move the point's PositionX
 * and PositionY instead of the region. Both the pixel properties and the percentage properties
 * clamp the point into the zone's region. A reset command asks the recognition engine where the
 * point lies on the current image and moves it there through the clamping setters.
 */
using VeltaRio.Settings;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using CEScriptingUI;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using Telerik.Windows.Controls;
using CEActRecognition.Engines;

namespace SolveRia
{
    public class LocatorZoneRegFieldMarkViewModel : LocatorZoneItemViewModel
    {
        DelegateCommand resetPositionCommand;
        public LocatorZoneRegFieldMarkViewModel(int imgWidth, int imgHeight, IZoneLocatorRegField fld, List<IZoneLocatorItem> fields, string srcFile, ZoneLocatorTemplateDialogViewModel parent) : base(imgWidth, imgHeight, fld, fields, srcFile, parent)
        {
            // With this Type, the base test command is disabled for these zones.
            Type = ZoneLocatorFieldTypes.RegField;
        }

        public IZoneLocatorRegField Field => Settings as IZoneLocatorRegField;

        public override double X
        {
            // Pixel position of the point, not of the region; PositionX is a percentage of the
            // image width.
            get { return ImgWidth / 100.0 * Field.PositionX; }
            set
            {
                // Clamps to the range LocX to LocX + Width. For example, with ImgWidth 1000, LocX
                // 20 and Width 30, a value of 600 px is 60%, which is past 50, so PositionX
                // becomes 50.
                if (value / ImgWidth * 100 < Settings.Region.LocX)
                {
                    Field.PositionX = Settings.Region.LocX;
                    OnPropertyChanged();
                    return;
                }

                if (value / ImgWidth * 100 > Settings.Region.Width + Settings.Region.LocX)
                {
                    Field.PositionX = Settings.Region.Width + Settings.Region.LocX;
                    OnPropertyChanged();
                    return;
                }

                Field.PositionX = value / ImgWidth * 100;
                OnPropertyChanged();
            }
        }
        public override double Y
        {
            get { return ImgHeight / 100.0 * Field.PositionY; }
            // Works the same way as X, clamping to LocY through LocY + Height.
            set
            {
                if (value / ImgHeight * 100 < Settings.Region.LocY)
                {
                    Field.PositionY = Settings.Region.LocY;
                    OnPropertyChanged();
                    return;
                }
                if (value / ImgHeight * 100 > Settings.Region.Height + Settings.Region.LocY)
                {
                    Field.PositionY = Settings.Region.Height + Settings.Region.LocY;
                    OnPropertyChanged();
                    return;
                }

                Field.PositionY = value / ImgHeight * 100;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Percentage form of X with the same clamping; it raises both X and XPerc so the marker
        /// and the editor update together.
        /// </summary>
        public double XPerc
        {
            get { return Field.PositionX; }
            set
            {
                if (value < Settings.Region.LocX)
                {
                    Field.PositionX = Settings.Region.LocX;
                    OnPropertyChanged("X");
                    OnPropertyChanged("XPerc");
                    return;
                }

                if (value > Settings.Region.Width + Settings.Region.LocX)
                {
                    Field.PositionX = Settings.Region.Width + Settings.Region.LocX;
                    OnPropertyChanged("X");
                    OnPropertyChanged("XPerc");
                    return;
                }

                Field.PositionX = value;
                OnPropertyChanged("X");
                OnPropertyChanged("XPerc");
            }
        }
        /// <summary>
        /// Percentage form of Y with the same clamping as the Y setter.
        /// </summary>
        public double YPerc
        {
            get { return Field.PositionY; }
            set
            {
                if (value < Settings.Region.LocY)
                {
                    Field.PositionY = Settings.Region.LocY;
                    OnPropertyChanged("Y");
                    OnPropertyChanged("YPerc");
                    return;
                }
                if (value > Settings.Region.Height + Settings.Region.LocY)
                {
                    Field.PositionY = Settings.Region.Height + Settings.Region.LocY;
                    OnPropertyChanged("Y");
                    OnPropertyChanged("YPerc");
                    return;
                }

                Field.PositionY = value;
                OnPropertyChanged("Y");
                OnPropertyChanged("YPerc");
            }
        }

        public DelegateCommand ResetPositionCommand
        {
            get
            {
                if (resetPositionCommand == null)
                {
                    resetPositionCommand = new DelegateCommand(p => ResetPosition(),
                        p => { return true; });
                }
                return resetPositionCommand;
            }
        }
        /// <summary>
        /// The cancellation token is created but never cancelled, so the lookup runs to completion.
        /// </summary>
        void ResetPosition()
        {
            CancellationTokenSource cts = new CancellationTokenSource();

            var result = new ZoneEngineAbbyy(new ConsoleProgress<ProgressMessage>((ProgressMessage data) => SendMessage(data)), 0, cts.Token).GetRegistrationPointPosition(CurrentImage, Field);
            // The result goes through the X and Y setters, so it is read as pixels and clamped
            // inside the zone.
            X = result.Item1.LocX;
            Y = result.Item1.LocY;
        }
        void SendMessage(ProgressMessage data)
        {

        }
    }
}
