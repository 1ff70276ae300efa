/*
 * Event data carrying an optional security code GUID, which is null when none is set.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class SecurityCodeEventArgs : EventArgs
    {
        public Guid? SecurityCode { get; set; }
    }
}
