// Stand-in for the System.Windows.Interactivity behaviours library: only the members this project calls.
using System.Reflection;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Invokes its actions, which attach to the same object as the trigger.
    /// </summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : Attachable
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey =
            DependencyProperty.RegisterReadOnly("Actions", typeof(TriggerActionCollection), typeof(TriggerBase), null);

        protected TriggerBase()
        {
            // Held in a dependency property so the actions' bindings reach the trigger's owner.
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsPropertyKey.DependencyProperty);

        protected override void OnAttached()
        {
            Actions.Attach(AssociatedObject);
        }

        protected override void OnDetaching()
        {
            Actions.Detach();
        }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(parameter);
            }
        }
    }

    /// <summary>
    /// Invokes its actions each time the associated object raises the event named EventName.
    /// </summary>
    public class EventTrigger : TriggerBase
    {
        private EventInfo m_event;
        private Delegate m_handler;

        public string EventName { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            m_event = AssociatedObject.GetType().GetEvent(EventName);
            var onEvent = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
            m_handler = Delegate.CreateDelegate(m_event.EventHandlerType, this, onEvent);
            m_event.AddEventHandler(AssociatedObject, m_handler);
        }

        protected override void OnDetaching()
        {
            m_event.RemoveEventHandler(AssociatedObject, m_handler);
            base.OnDetaching();
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }
    }

    public abstract class TriggerAction : Attachable
    {
        internal void CallInvoke(object parameter)
        {
            Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// An action on a target: here always the object the action is attached to.
    /// </summary>
    public abstract class TargetedTriggerAction<T> : TriggerAction<DependencyObject> where T : class
    {
        protected T Target => AssociatedObject as T;
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }
}
