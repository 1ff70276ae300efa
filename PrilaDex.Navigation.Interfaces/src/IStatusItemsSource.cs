/*
 * Exposes the current status items as an untyped enumerable with only a getter.
 */
using System.Collections.Generic;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IStatusItemsSource
    {
        IEnumerable<object> StatusItems { get; }
    }
}
