using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Interactivity;

namespace PrilaDex.Common.Styles.Generic.Behaviors
{
  using PrilaDex.Common.Styles.Generic.Commons;
  using PrilaDex.Common.Styles.Generic.Controls;

  /// <summary>
  /// This <see cref="DevExpress.Mvvm.UI.Interactivity.Behavior{T}"/> provides dialog functionality with the <see cref="SageDialog"/> class.
  /// e.g. how SageDialog DialogResults are initiated when the View.DialogResult changes.
  /// </summary>
  [TargetType(typeof(FrameworkElement))]
  public class DialogBehavior : Behavior<FrameworkElement>
  {
    /// <summary>
    /// Set only by SetupWindow; until that runs, every handler that touches the window
    /// (DialogResult, UseWaitCursor, detaching) would dereference null, so the dialog must call
    /// SetupWindow before any of those values change. Icon and ShowIcon are applied when it runs.
    /// </summary>
    private SageDialog sageDialog;

    #region DependencyProperty "ClosingCommand"

    /// <summary>
    /// Provides initiation about the currently executed command.
    /// </summary>
    public static readonly DependencyProperty ClosingCommandProperty = DependencyProperty.Register(
        "ClosingCommand",
        typeof(ICommand),
        typeof(DialogBehavior));

    /// <summary>
    /// Provides initiation about the currently executed command.
    /// </summary>
    /// <remarks>Standard WPF Property</remarks>
    /// <value>The ClosingCommandMember <see cref="T:ICommand">is</see></value>
    public ICommand ClosingCommand
    {
      get { return (ICommand)GetValue(ClosingCommandProperty); }
      set { SetValue(ClosingCommandProperty, value); }
    }

    #endregion DependencyProperty "ClosingCommand"

    #region DependencyProperty "DialogResult"

    /// <summary>
    /// Provides the dialog result that closes the dialog window.
    /// </summary>
    public static readonly DependencyProperty DialogResultProperty = DependencyProperty.Register(
        "DialogResult",
        typeof(bool?),
        typeof(DialogBehavior),
        new PropertyMetadata(OnDialogResultChanged));

    /// <summary>
    /// Provides the dialog result that closes the dialog window.
    /// </summary>
    /// <remarks>Standard WPF Property</remarks>
    /// <value>The DialogResultMember <see cref="T:bool?">is</see></value>
    public bool? DialogResult
    {
      get { return (bool?)GetValue(DialogResultProperty); }
      set { SetValue(DialogResultProperty, value); }
    }

    #endregion DependencyProperty "DialogResult"

    #region DependencyProperty "UseWaitCursor"

    /// <summary>
    /// Provides input for the "Please wait..." cursor option.
    /// </summary>
    public static readonly DependencyProperty UseWaitCursorProperty = DependencyProperty.Register(
        "UseWaitCursor",
        typeof(bool),
        typeof(DialogBehavior),
        new PropertyMetadata(OnUseWaitCursorChanged));

    /// <summary>
    /// Provides input for the "Please wait..." cursor option.
    /// </summary>
    /// <remarks>Standard WPF Property</remarks>
    /// <value>The UseWaitCursorMember <see cref="T:bool">is</see></value>
    public bool UseWaitCursor
    {
      get { return (bool)GetValue(UseWaitCursorProperty); }
      set { SetValue(UseWaitCursorProperty, value); }
    }

    #endregion

    #region DependencyProperty "Title"

    /// <summary>
    /// Provides input text for the dialog window title.
    /// </summary>
    public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
        "Title",
        typeof(string),
        typeof(DialogBehavior),
        new PropertyMetadata("", null, OnTitleCoerce));

    /// <summary>
    /// Provides input text for the dialog window title.
    /// </summary>
    /// <remarks>Standard WPF Property</remarks>
    /// <value>The TitleMember <see cref="T:System.String">is</see></value>
    public string Title
    {
      get { return (string)GetValue(TitleProperty); }
      set { SetValue(TitleProperty, value); }
    }

    #endregion

    #region DependencyProperty "ShowInTaskbar"

    /// <summary>
    /// Provides input about whether or not the window should be shown in the task bar.
    /// </summary>
    public static readonly DependencyProperty ShowInTaskbarProperty = DependencyProperty.Register(
        "ShowInTaskbar",
      typeof(bool),
        typeof(DialogBehavior),
        new PropertyMetadata(true));

    /// <summary>
    /// Provides input about whether or not the window should be shown in the task bar.
    /// </summary>
    /// <remarks>Standard WPF Property</remarks>
    /// <value>The ShowInTaskbarMember <see cref="T:System.Boolean">is</see></value>
    public bool ShowInTaskbar
    {
      get { return (bool)GetValue(ShowInTaskbarProperty); }
      set { SetValue(ShowInTaskbarProperty, value); }
    }

    #endregion

    #region DependencyProperty "SizeToContent"

    /// <summary>
    /// Provides input for the window's SizeToContent
    /// </summary>
    public static readonly DependencyProperty SizeToContentProperty = DependencyProperty.Register(
        "SizeToContent",
        typeof(SizeToContent),
        typeof(DialogBehavior),
      new PropertyMetadata(SizeToContent.WidthAndHeight));

    /// <summary>
    /// Current window SizeToContent.
    /// </summary>
    public SizeToContent SizeToContent
    {
      get { return (SizeToContent)GetValue(SizeToContentProperty); }
      set { SetValue(SizeToContentProperty, value); }
    }

    #endregion

    #region DependencyProperty "WindowStartupLocation"

    /// <summary>
    /// Provides input for the window's start location.
    /// </summary>
    public static readonly DependencyProperty WindowStartupLocationProperty = DependencyProperty.Register(
        "WindowStartupLocation",
        typeof(WindowStartupLocation),
        typeof(DialogBehavior),
        new PropertyMetadata(WindowStartupLocation.CenterOwner));

    /// <summary>
    /// Current window startup location.
    /// </summary>
    public WindowStartupLocation WindowStartupLocation
    {
      get { return (WindowStartupLocation)GetValue(WindowStartupLocationProperty); }
      set { SetValue(WindowStartupLocationProperty, value); }
    }

    #endregion

    #region DependencyProperty "WindowStyle"

    /// <summary>
    /// Provides input about the window's style.
    /// </summary>
    public static readonly DependencyProperty WindowStyleProperty = DependencyProperty.Register(
        "WindowStyle",
        typeof(WindowStyle),
        typeof(DialogBehavior),
      new PropertyMetadata(WindowStyle.SingleBorderWindow));

    /// <summary>
    /// Current window style.
    /// </summary>
    public WindowStyle WindowStyle
    {
      get { return (WindowStyle)GetValue(WindowStyleProperty); }
      set { SetValue(WindowStyleProperty, value); }
    }

    #endregion

    #region DependencyProperty "ResizeMode"

    /// <summary>
    /// Provides input about the window's resizing mode.
    /// </summary>
    public static readonly DependencyProperty ResizeModeProperty = DependencyProperty.Register(
        "ResizeMode",
      typeof(ResizeMode),
        typeof(DialogBehavior),
      new PropertyMetadata(ResizeMode.CanResize));

    /// <summary>
    /// Current window resize mode.
    /// </summary>
    public ResizeMode ResizeMode
    {
      get { return (ResizeMode)GetValue(ResizeModeProperty); }
      set { SetValue(ResizeModeProperty, value); }
    }

    #endregion

    #region DependencyProperty "Topmost"

    /// <summary>
    /// Set the topmost window flag.
    /// </summary>
    public static readonly DependencyProperty TopmostProperty = DependencyProperty.Register(
        "Topmost",
      typeof(bool),
        typeof(DialogBehavior),
      new PropertyMetadata(false));

    /// <summary>
    /// Current topmost value.
    /// </summary>
    public bool Topmost
    {
      get { return (bool)GetValue(TopmostProperty); }
      set { SetValue(TopmostProperty, value); }
    }

    #endregion

    #region DependencyProperty "AllowDrag"

    /// <summary>
    /// Set the allow drag mode.
    /// </summary>
    public static readonly DependencyProperty AllowDragProperty = DependencyProperty.Register(
        "AllowDrag",
      typeof(bool),
        typeof(DialogBehavior),
      new PropertyMetadata(false));

    /// <summary>
    /// Current allow drag value.
    /// </summary>
    public bool AllowDrag
    {
      get { return (bool)GetValue(AllowDragProperty); }
      set { SetValue(AllowDragProperty, value); }
    }

    #endregion

    #region DependencyProperty "WindowIcon"

    /// <summary>
    /// Dependency Property of the window icon.
    /// </summary>
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
        "Icon",
        typeof(ImageSource),
        typeof(DialogBehavior),
        new PropertyMetadata(null, OnIconChanged));

    /// <summary>
    /// The window icon.
    /// </summary>
    public ImageSource Icon
    {
      get { return (ImageSource)GetValue(IconProperty); }
      set { SetValue(IconProperty, value); }
    }

    #endregion

    #region DependencyProperty "ShowIcon"

    /// <summary>
    /// Dependency Property of the window icon.
    /// </summary>
    public static readonly DependencyProperty ShowIconProperty = DependencyProperty.Register(
        "ShowIcon",
        typeof(bool),
        typeof(DialogBehavior),
        new PropertyMetadata(true, OnShowIconChanged));

    /// <summary>
    /// ShowIcon Property.
    /// </summary>
    public bool ShowIcon
    {
      get { return (bool)GetValue(ShowIconProperty); }
      set { SetValue(ShowIconProperty, value); }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Method called when the behavior is attached to an object.
    /// </summary>
    protected override void OnAttached()
    {
      base.OnAttached();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Method called when the behavior is detached from an object.
    /// </summary>
    protected override void OnDetaching()
    {
      // These are the only two window events hooked in SetupWindow; the bindings set there are
      // left in place.
      sageDialog.Closing -= WindowClosing_Closing;
      sageDialog.MouseLeftButtonDown -= Window_MouseLeftButtonDown;
      base.OnDetaching();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Provides event handling for the closing event.
    /// Handles execution of the InvokeClosing command.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Args for the cancel event.</param>
    private void WindowClosing_Closing(object sender, CancelEventArgs e)
    {
      if (ClosingCommand != null && ClosingCommand.CanExecute(null))
      {
        // The CancelEventArgs is passed as the parameter so the command can set Cancel and keep
        // the window open, while CanExecute is asked with null rather than with the args.
        ClosingCommand.Execute(e);
      }
    }

    /// <summary>
    /// Handler for the DependencyPropertyChanged "DialogResult" property.
    /// </summary>
    /// <param name="d">Object changed.</param>
    /// <param name="e">Event Arguments.</param>
    private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var result = e.NewValue as bool?;
      // A null result is ignored, so resetting the view model value to null neither closes nor
      // reopens anything.
      if (result.HasValue == false)
      {
        return;
      }
      SageDialog targetWindow = (d as DialogBehavior).sageDialog;

      // Setting Window.DialogResult is only allowed on a window shown with ShowDialog, where it
      // also closes the window; a modeless window is closed directly instead and the result is not
      // stored.
      try
      {
        targetWindow.DialogResult = result;
      }
      catch (InvalidOperationException)
      {
        targetWindow.Close();
      }
    }

    /// <summary>
    /// Handles dragging windows.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Args for the cancel event.</param>
    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Restricting to single clicks keeps double clicks from starting a drag; DragMove also
      // requires the left button still to be down when it runs.
      if (AllowDrag && e.ClickCount == 1)
      {
        sageDialog.DragMove();
      }
    }

    /// <summary>
    /// Handler for the DependencyPropertyChanged "Icon" property.
    /// </summary>
    /// <param name="d">Object changed.</param>
    /// <param name="e">Event Arguments.</param>
    private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as DialogBehavior).SetIcon();
    }

    /// <summary>
    /// Handler for the DependencyPropertyChanged "ShowIcon" property.
    /// </summary>
    /// <param name="d">Object changed.</param>
    /// <param name="e">Event Arguments.</param>
    private static void OnShowIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as DialogBehavior).SetIcon();
    }

    /// <summary>
    /// Handler for the DependencyPropertyChanged "UseWaitCursor" property.
    /// </summary>
    /// <param name="d">Object changed.</param>
    /// <param name="e">Event Arguments.</param>
    private static void OnUseWaitCursorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      // Turning the wait cursor off sets Arrow explicitly rather than clearing the local value, so
      // any cursor inherited from a style is replaced.
      if ((bool)e.NewValue == true)
      {
        (d as DialogBehavior).sageDialog.Cursor = Cursors.Wait;
      }
      else
      {
        (d as DialogBehavior).sageDialog.Cursor = Cursors.Arrow;
      }
    }

    /// <summary>
    /// Handler for the DependencyProperty "Title" coercion.
    /// </summary>
    /// <param name="d">Object for which the coercion was called.</param>
    /// <param name="baseValue">Latest value that has been set for a property.</param>
    private static object OnTitleCoerce(DependencyObject d, object baseValue)
    {
      // Null is coerced to an empty string so the two-way bound window title never receives null.
      var result = (string)baseValue;
      if (result == null)
      {
        return "";
      }
      return result;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// ShowIcon takes priority over Icon; when no icon is given, the main window's icon is
    /// borrowed, which assumes Application.Current.MainWindow exists at this point.
    /// </summary>
    private void SetIcon()
    {
      if (sageDialog == null)
      {
        return;
      }
      if (ShowIcon == false)
      {
        sageDialog.Icon = null;
      }
      else
      {
        if (Icon != null)
        {
          sageDialog.Icon = Icon;
        }
        else
        {
          sageDialog.Icon = Application.Current.MainWindow.Icon;
        }
      }
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Binds the minimum properties required for a dialog to the reference passed.
    /// </summary>
    /// <param name="sageDialog">View to be used for binding.</param>
    internal void SetupWindow(SageDialog sageDialog)
    {
      // The window is stored first because SetIcon and the event handlers below read this field.
      this.sageDialog = sageDialog;

      SetIcon();
      sageDialog.Closing += WindowClosing_Closing;
      sageDialog.MouseLeftButtonDown += Window_MouseLeftButtonDown;
      // Each binding is two-way with this behavior as the source, so changes made on the window,
      // such as a title set in code, flow back into these properties and from there into any view
      // model binding.
      BindingHelpers.SetBinding(this, TitleProperty.Name, sageDialog,
          Window.TitleProperty, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
      BindingHelpers.SetBinding(this, ShowInTaskbarProperty.Name, sageDialog,
          Window.ShowInTaskbarProperty, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
      BindingHelpers.SetBinding(this, WindowStyleProperty.Name, sageDialog,
          Window.WindowStyleProperty, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
      BindingHelpers.SetBinding(this, ResizeModeProperty.Name, sageDialog,
          Window.ResizeModeProperty, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
      BindingHelpers.SetBinding(this, TopmostProperty.Name, sageDialog,
          Window.TopmostProperty, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
      BindingHelpers.SetBinding(this, SizeToContentProperty.Name, sageDialog,
          Window.SizeToContentProperty, BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);

      // Startup location is copied once, not bound, since a window only reads it when it is first
      // shown; later changes to the property have no effect.
      sageDialog.WindowStartupLocation = WindowStartupLocation;
    }

    #endregion
  }
}
