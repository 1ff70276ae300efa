using System;
using System.Windows;
using System.Windows.Controls;
using PrilaDex.Common.Styles.Generic.Behaviors;
using PrilaDex.JPK.ViewLayer.ViewModels;

namespace PrilaDex.JPK.ViewLayer.Controls
{
    /// <summary>
    /// The JPK parameters dialog (JpkParametersUIService): the module's last choices are loaded when
    /// it opens; "Generuj" validates and saves them and closes it when they are valid, which starts
    /// the export. Closed is raised once, when the view closes its host or the host disposes it.
    /// </summary>
    public partial class JpkParamsControl : UserControl, IDisposable
    {
        private readonly JpkParamsViewModel model;
        private bool closed;

        public event EventHandler Closed;

        public JpkParamsControl(JpkParamsViewModel model)
        {
            InitializeComponent();
            this.model = model;
            model.LoadSettingsCommand.Execute(null);
            DataContext = model;
        }

        public void Close()
        {
            Action close = ViewHelper.GetCloseAction(this);
            if (close != null)
                close();
            else
                Window.GetWindow(this)?.Close();
            OnClosed();
        }

        public void Dispose()
        {
            OnClosed();
        }

        private void OnClosed()
        {
            if (closed)
                return;
            closed = true;
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void btnGenerate_Click(object sender, RoutedEventArgs e)
        {
            model.SaveSettingsCommand.Execute(null);
            if (model.IsValid)
                Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
