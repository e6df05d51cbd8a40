/*
 * Trigger action that raises the routed event stored in Event on its attached element each time
 * the trigger fires.
 */
using System.Windows;
using System.Windows.Interactivity;

namespace SnagitCommonDotNet.Actions
{
	public class RaiseEventAction : TriggerAction<FrameworkElement>
    {
        private RoutedEvent _Event;

        public RoutedEvent Event
        {
            get { return _Event; }
            set { _Event = value; }
        }

        protected override void Invoke(object parameter)
        {
            AssociatedObject.RaiseEvent(new RoutedEventArgs(Event));
        }
    }
}
