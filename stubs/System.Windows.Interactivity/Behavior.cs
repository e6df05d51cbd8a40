// Stand-in for the System.Windows.Interactivity behaviours library: only the members this project calls.
namespace System.Windows.Interactivity
{
    public abstract class Behavior : Attachable
    {
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
    }
}
