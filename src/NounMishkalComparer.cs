/*
 * Orders NounMishkalRecord values by the length of their NotDotted string, putting records whose
 * NotDotted is null before all others and treating two nulls as equal.
 */
using System;
using System.Collections.Generic;

namespace Nikkud
{
    public class NounMishkalComparer : IComparer<NounMishkalRecord>
    {
        public int Compare(NounMishkalRecord x, NounMishkalRecord y)
        {
            if (x.NotDotted == null)
            {
                if (y.NotDotted == null)
                    return 0;
                return -1;
            }
            else
            {
                if (y.NotDotted == null)
                    return 1;
                else
                    return x.NotDotted.Length.CompareTo(y.NotDotted.Length);
            }
        }
    }
}
