/*
 * Models a noun candidate whose Kind is always Sug.Shem. The constructors fill the dotted and
 * undotted spellings, the prefix letters (Tehiliyot) and a שיוך category, either from given values
 * or from the spellings themselves. Shichpul copies a noun through the database constructor.
 */
using System;
using System.Linq;

namespace Nikkud {
	internal class Noun : Milla {
		override public Sug Kind { get { return Sug.Shem; } }
		public Noun(string pNotDotted, string pDotted, DateTime pLastUpdated, שיוך pShiyuch) {
			NotDotted = pNotDotted;
			Dotted = pDotted;
			OriginalDotted = pDotted;
			OriginalNotDotted = pNotDotted;
			Tehiliyot = "";
			DottedTehiliyot = "";
			LastUpdated = pLastUpdated;
			Shiyuch = pShiyuch;
		}

		public Noun(string pNotDotted, string pDotted, DateTime pLastUpdated) {
			NotDotted = pNotDotted;
			Dotted = pDotted;
			OriginalDotted = pDotted;
			OriginalNotDotted = pNotDotted;
			Tehiliyot = "";
			DottedTehiliyot = "";
			LastUpdated = pLastUpdated;
			// A space in the dotted form gives RasheTevoth. Otherwise the bare letters of the
			// dotted form are compared with NotDotted. Example: NotDotted "אב" against letters
			// "אבג" is shorter and a start of them, so Kisur. Shorter but not a start gives Bituy,
			// and equal or longer gives Full.
			if (pDotted.Contains(' ')) Shiyuch = שיוך.RasheTevoth;
			else {
				if (NotDotted.Length < pDotted.WithoutDots().Length) {
					if ((NotDotted.Length == 1 && pDotted[0] == NotDotted[0]) || pDotted.WithoutDots().StartsWith(NotDotted)) Shiyuch = שיוך.Kisur;
					else Shiyuch = שיוך.Bituy;
				} else Shiyuch = שיוך.Full;
			}
		}

		public Noun(string pNotDotted, string pDotted, string pOriginalNotDotted, string pOriginalDotted, DateTime pLastUpdated) {
			NotDotted = pNotDotted;
			Dotted = pDotted;
			OriginalDotted = pOriginalDotted;
			if (!pNotDotted.EndsWith("'") || Shiyuch == שיוך.Full) {
				// Tehiliyot is the leading part that NotDotted has beyond the original spelling:
				// "הבית" over "בית" gives "ה".
				Tehiliyot = pNotDotted.Substring(0, pNotDotted.Length - pOriginalNotDotted.Length);
				DottedTehiliyot = FindDottedTehiliyot();
			} else {
				DottedTehiliyot = "";
				Tehiliyot = "";
			}
			LastUpdated = pLastUpdated;
			OriginalNotDotted = pOriginalNotDotted;
		}

		/// <summary>
		/// מייצר מילה מהבסיס נתונים
		/// </summary>
		public Noun(string פ_לא_מנוקדת, string פ_מנוקדת, string פ_לא_מנוקדת_מקור, string פ_מנוקדת_מקור, DateTime פ_עדכון_אחרון, bool פ_נגמר_בגרש, שיוך פ_שיוך, bool IsBgdKftWithoutDagesh, bool pKnown) {
			NotDotted = פ_לא_מנוקדת;
			Dotted = פ_מנוקדת;
			OriginalDotted = פ_מנוקדת_מקור;
			Shiyuch = פ_שיוך;
			BgdKftWithoutDagesh = IsBgdKftWithoutDagesh;
			Known = pKnown;
			if (!פ_נגמר_בגרש || Shiyuch == שיוך.Full) {
				// Same length-difference rule as above, so a word of three more letters gets a
				// three-letter prefix.
				Tehiliyot = פ_לא_מנוקדת.Substring(0, פ_לא_מנוקדת.Length - פ_לא_מנוקדת_מקור.Length);
				DottedTehiliyot = FindDottedTehiliyot();
			} else { // אם נגמר בגרש ולא כתובה מלאה
				if (פ_נגמר_בגרש) {
					Tehiliyot = פ_לא_מנוקדת.Substring(0, פ_לא_מנוקדת.Length - פ_לא_מנוקדת_מקור.Length);
					DottedTehiliyot = FindDottedTehiliyot();
				} else {
					DottedTehiliyot = "";
					Tehiliyot = "";
				}
			}
			LastUpdated = פ_עדכון_אחרון;
			OriginalNotDotted = פ_לא_מנוקדת_מקור;
		}

		public override Milla Shichpul() {
			// Passing Kisur as the geresh flag sends the copy through the prefix computation, so
			// Tehiliyot is rebuilt from NotDotted and OriginalNotDotted instead of copied.
			return new Noun(NotDotted, Dotted, OriginalNotDotted, OriginalDotted, LastUpdated, Shiyuch == שיוך.Kisur, Shiyuch, BgdKftWithoutDagesh, Known);
		}
	}
}
