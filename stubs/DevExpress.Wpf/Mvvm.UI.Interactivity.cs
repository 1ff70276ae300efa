// Stand-in for DevExpress.Mvvm.UI.Interactivity (commercial DevExpress library): behaviours attached to
// elements through Interaction.Behaviors (in XAML or in code), attached when added and detached when removed.
using System;
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    /// <summary>The type of element that a behaviour may be attached to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TargetTypeAttribute : Attribute
    {
        public TargetTypeAttribute(Type targetType) => TargetType = targetType;

        public Type TargetType { get; }
    }

    /// <summary>A Freezable, so that bindings in a behaviour declared in XAML see the element's data context.</summary>
    public abstract class Behavior : Freezable
    {
        readonly Type associatedType;

        protected Behavior(Type associatedType) => this.associatedType = associatedType;

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject obj)
        {
            if (!associatedType.IsInstanceOfType(obj))
            {
                throw new InvalidOperationException(GetType().Name + " can only be attached to " + associatedType.Name);
            }
            AssociatedObject = obj;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null) return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        public new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>The behaviours of one element: an added behaviour is attached to it, a removed one detached.</summary>
    public sealed class BehaviorCollection : FreezableCollection<Behavior>
    {
        internal DependencyObject Owner;

        public BehaviorCollection() => ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Owner == null) return;
            foreach (Behavior behavior in e.OldItems ?? new Behavior[0]) behavior.Detach();
            foreach (Behavior behavior in e.NewItems ?? new Behavior[0]) behavior.Attach(Owner);
        }

        protected override Freezable CreateInstanceCore() => new BehaviorCollection();
    }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>The element's behaviours, created on first use.</summary>
        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection { Owner = d };
                d.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
