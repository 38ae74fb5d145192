/*
 * Noesis contract a scrollable element implements: line, page and mouse-wheel steps in four
 * directions, setters for horizontal and vertical offsets, read-only extent, viewport and offset
 * sizes, scroll permission flags and the owning ScrollViewer.
 */
namespace Noesis
{
	public interface IScrollInfo
	{
		void LineUp();
		void LineDown();
		void LineLeft();
		void LineRight();
		void PageUp();
		void PageDown();
		void PageLeft();
		void PageRight();
		void MouseWheelUp();
		void MouseWheelDown();
		void MouseWheelLeft();
		void MouseWheelRight();
		void SetHorizontalOffset( float offset );
		void SetVerticalOffset( float offset );
		Noesis.Rect MakeVisible( Noesis.Visual visual, Noesis.Rect rectangle );
		bool CanVerticallyScroll { get; set; }
		bool CanHorizontallyScroll { get; set; }
		float ExtentWidth { get; }
		float ExtentHeight { get; }
		float ViewportWidth { get; }
		float ViewportHeight { get; }
		float HorizontalOffset { get; }
		float VerticalOffset { get; }
		Noesis.ScrollViewer ScrollOwner { get; set; }
	}
}
