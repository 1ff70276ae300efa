/*
 * Compares two CardIndexState values by the same rule as AcquireStateComparer, except that None on
 * the left returns 1; the class isn't declared as IComparer.
 */
using PrilaDex.SDrive.Defs;
using System;

namespace PrilaDex.PWF.Defs
{
    public class CardIndexStateComparer
    {
        public int Compare(object x, object y)
        {
            CardIndexState xState = (CardIndexState)x;
            CardIndexState yState = (CardIndexState)y;
            if (xState.Equals(yState)) return 0;
            if (xState.Equals(CardIndexState.None)) return 1;

            return -1;
        }
    }
}
