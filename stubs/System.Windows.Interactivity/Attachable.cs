// Stand-in for the System.Windows.Interactivity behaviours library: only the members this project calls.
// The base of behaviours, triggers and actions, and the collection that attaches its items.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// An object that attaches to one other object. It is a Freezable so that, held in a
    /// dependency property, its bindings find the data context and element names of its owner.
    /// </summary>
    public abstract class Attachable : Freezable
    {
        protected DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    /// <summary>
    /// Once attached, attaches every item added to it and detaches every item removed.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T> where T : Attachable
    {
        private List<T> m_attached = new List<T>();

        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        internal DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            OnCollectionChanged(this, null);
        }

        internal void Detach()
        {
            m_attached.ForEach(item => item.Detach());
            m_attached.Clear();
            AssociatedObject = null;
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AssociatedObject == null)
            {
                return;
            }

            // Comparing with the items attached so far also covers a reset, which names no items.
            foreach (var item in m_attached.Except(this).ToList())
            {
                item.Detach();
            }
            foreach (var item in this.Except(m_attached).ToList())
            {
                item.Attach(AssociatedObject);
            }
            m_attached = this.ToList();
        }
    }
}
