using System;
using System.Collections.Generic;
using System.Linq;

namespace Nikkud
{
    /// <summary>
    /// Grammar facts about readings and binyanim, and the cell form of a list of binyanim.
    /// </summary>
    static class Tesura
    {
        /// <summary>
        /// A noun reading, or a verb in the action-noun form, which ranks with nouns.
        /// </summary>
        public static bool IsShem(Milla pMilla)
        {
            return pMilla.Kind == Sug.Shem || (pMilla.Kind == Sug.Poal && ((Poal)pMilla).Zeman == Zeman.ShemPeula);
        }

        public static bool IsHeavyBinyan(Binyan pBinyan)
        {
            return pBinyan == Binyan.Piel || pBinyan == Binyan.Pual || pBinyan == Binyan.Hitpael;
        }

        /// <summary>
        /// Nifal and Piel give "1,4"; an empty list gives "".
        /// </summary>
        public static string BinyanimToNumbers(List<Binyan> pBinyanim)
        {
            return string.Join(",", pBinyanim.Select(b => ((int)b).ToString()));
        }

        /// <summary>
        /// Reads the cell back: text such as "1,4", a lone number (Excel keeps "4" as a number) or
        /// an empty cell.
        /// </summary>
        public static List<Binyan> NumbersToBinyanim(object pCell)
        {
            List<Binyan> binyanim = new List<Binyan>();
            if (pCell == null)
                return binyanim;
            foreach (string number in Convert.ToString(pCell).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                binyanim.Add((Binyan)Convert.ToInt32(number.Trim()));
            return binyanim;
        }
    }
}
