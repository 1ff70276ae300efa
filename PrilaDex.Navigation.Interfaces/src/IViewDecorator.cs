/*
 * Wraps a view object in a single settable View property.
 */
namespace PrilaDex.Navigation.Interfaces
{
    public interface IViewDecorator
    {
        object View { get; set; }
    }
}
