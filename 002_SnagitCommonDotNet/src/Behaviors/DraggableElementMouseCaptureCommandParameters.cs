/*
 * Carries, for a mouse-capture command, the element that captures the mouse and the drag payload;
 * the constructor alone sets both.
 */
using System.Windows;

namespace SnagitCommonDotNet.Behaviors
{
	public class DraggableElementMouseCaptureCommandParameters
	{
		public DraggableElementMouseCaptureCommandParameters(FrameworkElement mouseCaptureElement, object dragData)
		{
			MouseCaptureElement = mouseCaptureElement;
			DragData = dragData;
		}

		public FrameworkElement MouseCaptureElement { get; private set; }

		public object DragData { get; private set; }
	}
}
