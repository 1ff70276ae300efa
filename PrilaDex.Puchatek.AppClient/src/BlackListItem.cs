/*
 * Marks one contractee, by UUID, as pending addition to or removal from a blacklist.
 */
using System;

namespace PrilaDex.Puchatek.AppClient
{
    public class BlackListItem
    {
        public Guid ContracteeUUID { get; set; }

        public bool WaitingForAddition { get; set; }

        public bool WaitingForRemoval { get; set; }
    }
}
