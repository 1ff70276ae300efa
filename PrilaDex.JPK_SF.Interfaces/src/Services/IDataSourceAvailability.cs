/*
 * Reports through one read-only flag whether the data source is available.
 */
namespace PrilaDex.JPK_SF.Interfaces.Services
{
    public interface IDataSourceAvailability
    {
        bool IsDataSourceAvalaible { get; }
    }
}
