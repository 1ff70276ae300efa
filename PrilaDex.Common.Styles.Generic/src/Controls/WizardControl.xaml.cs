/*
 * User control whose design-time page index keeps a value only in design mode. Its two dependency
 * properties pass a ControlTemplate and a Style on to the BottomButtons and LeftPanel elements
 * created by InitializeComponent. Each change callback copies the new value, null included, onto
 * that inner element.
 */
using DevExpress.Mvvm.POCO;
using System.Windows;
using System.Windows.Controls;

namespace PrilaDex.Common.Styles.Generic.Controls
{
    /// <summary>
    /// Interaction logic for WizardControl.xaml
    /// </summary>
    public partial class WizardControl : UserControl
    {
        #region Additional properties

        public static readonly DependencyProperty DesignTimeWizardPageIndexProperty = DependencyProperty.Register(nameof(DesignTimeWizardPageIndex), typeof(int), typeof(WizardControl));
        /// <summary>
        /// Outside design mode the getter returns 0 and the setter stores 0 whatever value is
        /// passed. XAML and bindings call SetValue directly and do not go through this wrapper.
        /// </summary>
        public int DesignTimeWizardPageIndex
        {
            get
            {
                if (this.IsInDesignMode())
                    return (int)GetValue(DesignTimeWizardPageIndexProperty);
                return 0;
            }
            set
            {
                if (this.IsInDesignMode())
                    SetValue(DesignTimeWizardPageIndexProperty, value);
                else SetValue(DesignTimeWizardPageIndexProperty, 0);
            }
        }
        #endregion

        public WizardControl()
        {
            InitializeComponent();
        }

        #region Dependency properties
        public static readonly DependencyProperty BottomButtonsTemplateProperty =
            DependencyProperty.Register("BottomButtonsTemplate", typeof(ControlTemplate), typeof(WizardControl), new PropertyMetadata(OnBottomButtonsTemplateChanged));
        public ControlTemplate BottomButtonsTemplate
        {
            get { return (ControlTemplate)GetValue(BottomButtonsTemplateProperty); }
            set { SetValue(BottomButtonsTemplateProperty, value); }
        }

        private static void OnBottomButtonsTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wizardControl = d as WizardControl;
            var template = e.NewValue as ControlTemplate;
            // The cast assumes the owner is a WizardControl; a null value clears the inner
            // template as well.
            wizardControl.BottomButtons.Template = template;
        }




        public static readonly DependencyProperty LeftPanelItemsControlStyleProperty =
            DependencyProperty.Register("LeftPanelItemsControlStyle", typeof(Style), typeof(WizardControl), new PropertyMetadata(OnLeftPanelItemsControlStyleChanged));
        public Style LeftPanelItemsControlStyle
        {
            get { return (Style)GetValue(LeftPanelItemsControlStyleProperty); }
            set { SetValue(LeftPanelItemsControlStyleProperty, value); }
        }

        private static void OnLeftPanelItemsControlStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var wizardControl = d as WizardControl;
            var style = e.NewValue as Style;
            // The style is applied to LeftPanel, not to this control.
            wizardControl.LeftPanel.Style = style;
        }
        #endregion
    }
}
