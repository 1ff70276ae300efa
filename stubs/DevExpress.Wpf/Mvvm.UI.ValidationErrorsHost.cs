// Stand-in for DevExpress.Mvvm.UI.ValidationErrorsHostBehavior (commercial DevExpress library): tells whether any
// binding inside the element it is attached to reports a validation error (bindings with NotifyOnValidationError),
// so that a view can hand HasErrors on to its view model.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI
{
    public class ValidationErrorsHostBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty HasErrorsProperty = DependencyProperty.Register(nameof(HasErrors), typeof(bool),
            typeof(ValidationErrorsHostBehavior), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        int errors;

        public bool HasErrors
        {
            get => (bool)GetValue(HasErrorsProperty);
            set => SetValue(HasErrorsProperty, value);
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            Validation.AddErrorHandler(AssociatedObject, OnValidationError);
        }

        protected override void OnDetaching()
        {
            Validation.RemoveErrorHandler(AssociatedObject, OnValidationError);
            base.OnDetaching();
        }

        void OnValidationError(object sender, ValidationErrorEventArgs e)
        {
            errors += e.Action == ValidationErrorEventAction.Added ? 1 : -1;
            HasErrors = errors > 0;
        }
    }
}
