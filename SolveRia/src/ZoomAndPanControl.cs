/*
 * Zooms and pans a single piece of content by sharing one scale and one translate transform, which
 * are attached to each new content and updated together whenever the scale or an offset is set.
 * ScaleToFit and ScaleToWidth work only on laid-out content: they reset both offsets and set a
 * clamped scale.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SolveRia
{
    /// <summary>
    /// Shows its content scaled (ContentScale, kept between MinContentScale and MaxContentScale)
    /// and moved (ContentOffsetX/Y, in content units), to zoom and pan an image.
    /// </summary>
    public class ZoomAndPanControl : ContentControl
    {
        private readonly ScaleTransform scale = new ScaleTransform();
        private readonly TranslateTransform translate = new TranslateTransform();
        private double contentScale = 1;
        private double contentOffsetX;
        private double contentOffsetY;

        public ZoomAndPanControl()
        {
            // Keeps zoomed-in content from drawing outside the control's area.
            ClipToBounds = true;
        }

        public double MinContentScale { get; set; } = 0.1;

        public double MaxContentScale { get; set; } = 10;

        public double ContentScale
        {
            get { return contentScale; }
            set
            {
                // Clamps into the range, e.g. 20 becomes 10 and 0.05 becomes 0.1 with the
                // defaults.
                contentScale = Math.Min(Math.Max(value, MinContentScale), MaxContentScale);
                Update();
            }
        }

        public double ContentOffsetX
        {
            get { return contentOffsetX; }
            set
            {
                contentOffsetX = value;
                Update();
            }
        }

        public double ContentOffsetY
        {
            get { return contentOffsetY; }
            set
            {
                contentOffsetY = value;
                Update();
            }
        }

        /// <summary>
        /// Scales the content to show all of it.
        /// </summary>
        public void ScaleToFit()
        {
            // Control 800x600 and content 1600x800 give min(0.5, 0.75) = 0.5; the clamp can still
            // stop a full fit.
            if (Content is FrameworkElement element && element.ActualWidth > 0 && element.ActualHeight > 0)
                Show(Math.Min(ActualWidth / element.ActualWidth, ActualHeight / element.ActualHeight));
        }

        /// <summary>
        /// Scales the content to the width of the control.
        /// </summary>
        public void ScaleToWidth()
        {
            if (Content is FrameworkElement element && element.ActualWidth > 0)
                Show(ActualWidth / element.ActualWidth);
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            // The translate comes before the scale, so the offsets move the content in unscaled
            // units: an offset of 50 at scale 2 shifts it 100 pixels.
            if (newContent is UIElement element)
                element.RenderTransform = new TransformGroup { Children = { translate, scale } };
        }

        private void Show(double newScale)
        {
            // The fields are set directly; the ContentScale setter's Update then applies them
            // together with the new scale.
            contentOffsetX = 0;
            contentOffsetY = 0;
            ContentScale = newScale;
        }

        private void Update()
        {
            scale.ScaleX = scale.ScaleY = contentScale;
            // Negated, so a larger offset brings content further right or down into view.
            translate.X = -contentOffsetX;
            translate.Y = -contentOffsetY;
        }
    }
}
