using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// The insertion line of a WPFDragDropListBox: a horizontal line at TopOffset, as wide as the
    /// adorning element. Not hit-testable, so drag events keep reaching the list box beneath it.
    /// </summary>
    public class DropPreviewAdorner : Adorner
    {
        private readonly UIElement adorningElement;
        private double topOffset;

        public DropPreviewAdorner(UIElement adornedElement, UIElement adorningElement)
            : base(adornedElement)
        {
            this.adorningElement = adorningElement;
            IsHitTestVisible = false;
        }

        /// <summary>
        /// Height of the line in the adorned element's coordinates; setting it redraws the line.
        /// </summary>
        public double TopOffset
        {
            get { return topOffset; }
            set
            {
                topOffset = value;
                InvalidateVisual();
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawLine(new Pen(SystemColors.HighlightBrush, 2),
                new Point(0, topOffset), new Point(adorningElement.RenderSize.Width, topOffset));
        }
    }
}
