/*
 * A verb reading of a word: the root, pattern number and verb features of a Milla whose NotDotted
 * may carry prefixes ahead of the form read from the database. The short constructor passes the
 * database form as both the full and the original text, so such a reading has no prefixes and
 * BgdKftWithoutDagesh and Known start false. Shichpul makes an independent Poal with the same
 * values, so one reading can be changed without touching the other.
 */
using System;

namespace Nikkud
{
    /// <summary>
    /// A verb reading: a root set into a verb pattern.
    /// </summary>
    internal class Poal : Milla
    {
        public override Sug Kind { get { return Sug.Poal; } }
        public Gizra Gizra { get; private set; }
        public string Shoresh { get; private set; }
        public int MishkalNo { get; private set; }
        public Zeman Zeman { get; private set; }
        public Binyan Binyan { get; private set; }
        public Guf Guf { get; private set; }
        public Guf Mussa { get; private set; }

        /// <summary>
        /// The later of the root's and the pattern's dates; LastUpdated holds the earlier one.
        /// </summary>
        public DateTime LastUpdatedSecond { get; private set; }

        /// <summary>
        /// A form built from the database, without prefixes.
        /// </summary>
        public Poal(Gizra pGizra, string pShoresh, int pMishkalNo, string pNotDotted, string pDotted, Zeman pZeman,
            Binyan pBinyan, Guf pGuf, Guf pMussa, DateTime pLastUpdated, DateTime pLastUpdatedSecond)
            : this(pGizra, pShoresh, pMishkalNo, pNotDotted, pDotted, pNotDotted, pDotted, pZeman, pBinyan, pGuf, pMussa,
                  false, false, pLastUpdated, pLastUpdatedSecond, null)
        {
        }

        /// <summary>
        /// A form with prefixes: they are what NotDotted has before OriginalNotDotted.
        /// </summary>
        public Poal(Gizra pGizra, string pShoresh, int pMishkalNo, string pNotDotted, string pDotted,
            string pOriginalNotDotted, string pOriginalDotted, Zeman pZeman, Binyan pBinyan, Guf pGuf, Guf pMussa,
            bool pBgdKftWithoutDagesh, bool pKnown, DateTime pLastUpdated, DateTime pLastUpdatedSecond, Milla pPreviousMilla)
        {
            Gizra = pGizra;
            Shoresh = pShoresh;
            MishkalNo = pMishkalNo;
            NotDotted = pNotDotted;
            Dotted = pDotted;
            OriginalNotDotted = pOriginalNotDotted;
            OriginalDotted = pOriginalDotted;
            // The prefixes are the leading letters of NotDotted beyond the original length. With a
            // five-letter NotDotted and a three-letter original, Substring(0, 2) keeps the first
            // two. An original longer than NotDotted makes the length negative, and Substring
            // throws.
            Tehiliyot = pNotDotted.Substring(0, pNotDotted.Length - pOriginalNotDotted.Length);
            DottedTehiliyot = FindDottedTehiliyot();
            Zeman = pZeman;
            Binyan = pBinyan;
            Guf = pGuf;
            Mussa = pMussa;
            BgdKftWithoutDagesh = pBgdKftWithoutDagesh;
            Known = pKnown;
            LastUpdated = pLastUpdated;
            LastUpdatedSecond = pLastUpdatedSecond;
            PreviousMilla = pPreviousMilla;
            Shiyuch = שיוך.Full;
        }

        public override Milla Shichpul()
        {
            // The copy refers to the same PreviousMilla object as the source; that object is not
            // duplicated.
            return new Poal(Gizra, Shoresh, MishkalNo, NotDotted, Dotted, OriginalNotDotted, OriginalDotted, Zeman, Binyan,
                Guf, Mussa, BgdKftWithoutDagesh, Known, LastUpdated, LastUpdatedSecond, PreviousMilla);
        }
    }
}
