/*
 * Two WPF buttons that carry an image, and in the rectangular one also a text label, as dependency
 * properties so templates can bind to them. Each static constructor points DefaultStyleKey at its
 * own type, so WPF looks up a theme style keyed by that type instead of the plain Button style.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CECommonUI
{
	public class CEButtonRectangle : Button
	{
		/// <summary>
		/// Both properties default to null, so a button shows no image or label until one is set.
		/// </summary>
		public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(CEButtonRectangle), new PropertyMetadata(null));
		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label",typeof(string), typeof(CEButtonRectangle), new PropertyMetadata(null));

		public ImageSource ImageSource
		{
			get	{return (ImageSource)GetValue(ImageSourceProperty);}
			set { SetValue(ImageSourceProperty,value);}
		}
		public string Label
		{
			get { return (string)GetValue(LabelProperty); }
			set { SetValue(LabelProperty, value); }
		}

		static CEButtonRectangle()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CEButtonRectangle), new FrameworkPropertyMetadata(typeof(CEButtonRectangle)));
		}
	}
	public class CEButtonSquare : Button
	{
		public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(CEButtonSquare), new PropertyMetadata(null));

		public ImageSource ImageSource
		{
			get => (ImageSource)GetValue(ImageSourceProperty);
			set => SetValue(ImageSourceProperty, value);
		}

		static CEButtonSquare()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CEButtonSquare), new FrameworkPropertyMetadata(typeof(CEButtonSquare)));
		}

	}


}
