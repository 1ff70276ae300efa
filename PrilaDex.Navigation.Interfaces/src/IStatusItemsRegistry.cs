/*
 * Declares a status bar registry. Items are added either plain or directly as a control with left
 * or right alignment, looked up by parameter or by Type, and refreshed one at a time or all
 * together.
 */
using System;
using System.Windows;

namespace PrilaDex.Navigation.Interfaces
{
    public enum StatusBarItemAlignment
    {
        Left = 0,
        Right = 1
    }

    public interface IStatusItemsRegistry : IStatusItemsSource
    {
        void AddStatusItem(object item);
        void AddStatusItemDirect(object control, StatusBarItemAlignment alignment);
        object GetStatusItemByParam(object param);
        object GetStatusItemByType(Type type);
        void RefreshStatusItem(object item);
        void RefreshStatusItems();
    }
}
