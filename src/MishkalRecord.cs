/*
 * Plain data record pairing a form without dots and its dotted form with grammatical tags Zeman,
 * Binyan, Guf, Gizra, a second Guf held as Mussa, and a last-update time. Its public fields are
 * mutable and can be filled one by one after the empty constructor or all at once.
 */
using System;

namespace Nikkud
{
    public class MishkalRecord
    {
        public int Id;
        public string NotDotted;
        public string Dotted;
        public Zeman Zeman;
        public Binyan Binyan;
        public Guf Guf;
        public Gizra Gizra;
        public Guf Mussa;
        public DateTime LastUpdated;

        public MishkalRecord() { }
        public MishkalRecord(int pId, string pNotDotted, string pDotted, Zeman pTime,
                                Binyan pBinyan, Guf pGuf, Gizra pGizra,
                                       Guf pMussa, DateTime pLastUpdated)
        {
            Id = pId;
            NotDotted = pNotDotted;
            Dotted = pDotted;
            // Parameter pTime fills the Zeman field.
            Zeman = pTime;
            Binyan = pBinyan;
            Guf = pGuf;
            Gizra = pGizra;
            Mussa = pMussa;
            LastUpdated = pLastUpdated;
        }
    }
}
