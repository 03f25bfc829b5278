using System.Collections.Generic;

namespace Nikkud
{
    /// <summary>
    /// Orders patterns by the length of their undotted form, as GetMishkalimByLength searches them.
    /// </summary>
    public class MishkalComparer : IComparer<MishkalRecord>
    {
        public int Compare(MishkalRecord x, MishkalRecord y)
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
