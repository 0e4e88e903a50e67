using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BelsaTra.GarmeRix
{
    /// <summary>
    /// Fills a rectangle of the adorned element with a brush; not hit-testable, so drag events
    /// keep reaching the element beneath it.
    /// </summary>
    public class BrushAdorner : Adorner
    {
        private readonly SolidColorBrush brush;
        private readonly Rect rect;

        public BrushAdorner(UIElement adornedElement, SolidColorBrush brush, Rect rect)
            : base(adornedElement)
        {
            this.brush = brush;
            this.rect = rect;
            IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(brush, null, rect);
        }
    }
}
