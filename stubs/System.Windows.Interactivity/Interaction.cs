// Stand-in for the System.Windows.Interactivity behaviours library: only the members this project calls.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
    /// <summary>
    /// The attached behaviour and trigger collections of an object, made and attached on first use.
    /// </summary>
    public static class Interaction
    {
        // Registered under other names than Behaviors and Triggers, so XAML goes through the
        // getters below, which make the collection, rather than reading the property directly.
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), null);

        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), null);

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            return GetCollection<BehaviorCollection, Behavior>(obj, BehaviorsProperty);
        }

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            return GetCollection<TriggerCollection, TriggerBase>(obj, TriggersProperty);
        }

        private static TCollection GetCollection<TCollection, TItem>(DependencyObject obj, DependencyProperty property)
            where TCollection : AttachableCollection<TItem>, new()
            where TItem : Attachable
        {
            var collection = (TCollection)obj.GetValue(property);
            if (collection == null)
            {
                collection = new TCollection();
                obj.SetValue(property, collection);
                collection.Attach(obj);
            }
            return collection;
        }
    }
}
