/*
 * Declares minimize, maximize, restore and close for the active MDI child, plus an event carrying
 * a maximization flag.
 */
using System;

namespace PrilaDex.Navigation.Interfaces
{
    public interface IMdiManager
    {
        void MinimizeActiveChilde();
        void MaximizeActiveChilde();
        void RestoreActiveChilde();
        void CloseActiveChilde();
        
        event Action<bool> ActiveMaximizationStatusUpdated;
    }
}
