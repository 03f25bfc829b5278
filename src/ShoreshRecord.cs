using System;
using System.Collections.Generic;

namespace Nikkud
{
    /// <summary>
    /// One root of the Shorashim sheet. The binyanim lists are never null, so a record built in
    /// code saves like one read from the file.
    /// </summary>
    public class ShoreshRecord
    {
        public int ID;
        public string Shoresh;
        public Gizra gizra;
        public int Sug;
        public DateTime LastUpdated;
        public List<Binyan> InvalidBinyans = new List<Binyan>();
        public List<ActiveBinyanOfShoresh> ActiveBinyans = new List<ActiveBinyanOfShoresh>();
    }
}
