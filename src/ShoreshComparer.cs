using System.Collections.Generic;

namespace Nikkud
{
    /// <summary>
    /// Root text first, then gizra: the order FindShoresh and the sorted insert of Save rely on.
    /// </summary>
    public class ShoreshComparer : IComparer<ShoreshRecord>
    {
        public int Compare(ShoreshRecord x, ShoreshRecord y)
        {
            int retval = x.Shoresh.CompareTo(y.Shoresh);
            if (retval == 0)
                retval = x.gizra.CompareTo(y.gizra);
            return retval;
        }
    }
}
