/*
 * Orders AcquireState values for an IComparer sort: equal values give 0,
 * ReadyToDownloadServerDocError on the left gives 1, and every other pair gives -1.
 */
using PrilaDex.SDrive.Defs;
using System.Collections;

namespace PrilaDex.PWF.Defs
{
    public class AcquireStateComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            AcquireState xState = (AcquireState)x;
            AcquireState yState = (AcquireState)y;
            if (xState.Equals(yState)) return 0;
            if (xState.Equals(AcquireState.ReadyToDownloadServerDocError)) return 1;

            return -1;
        }
    }
}
