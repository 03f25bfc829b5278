/*
 * Finds the possible vocalized readings of an undotted word and forwards saves, deletes and date
 * updates to DBAccess. FindWordOptions calls מצא_מופעים, which gathers candidates through
 * FindwordsByOrder and two doubled-letter variants and then adds dagesh kal forms.
 * FindwordsByOrder looks up synonyms, initials and mishkalim, then peels a leading prefix letter,
 * recurses on the rest and prefixes the results again. A single result budget runs down through
 * every stage. FindWordOptions then sorts the list, filters it for full spelling and flags
 * duplicate nouns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nikkud {
	internal class WordSearcher {
		/// <summary>
		/// Created once in the constructor; every lookup and write of this class goes through it.
		/// </summary>
		private DBAccess MyDataBase;
		public List<TanachMilla> Tanach { get { return MyDataBase.Tanach; } }
		public WordSearcher() {
			MyDataBase = new DBAccess();
		}

		/// <summary>
		/// pFirstLetter is '0' at the top level and otherwise holds the letter the caller peeled
		/// off. Each stage lowers pMaxResults by the count it found, and later stages run only
		/// while it stays positive.
		/// </summary>
		private List<Milla> FindwordsByOrder(string pWord, bool IsEndsWithGeresh, bool pOnePrefixKind, int pMaxResults, char pFirstLetter) {
			List<Milla> FoundedWords = new List<Milla>();
            List<Milla> initialWords = new List<Milla>();
            List<Milla> FoundedInitialWords;
			int i, j;
			string Word = pWord;

			FoundedInitialWords = MyDataBase.FindSynonyms(pWord, pMaxResults);
			if (FoundedInitialWords.Count > 0 && pMaxResults > 0) {
                FoundedWords.AddRange(FoundedInitialWords);
                pMaxResults -= FoundedInitialWords.Count;
                FoundedInitialWords.Clear();
			}
			// When a letter was peeled and the word ends in geresh, initials are searched with
			// that letter put back. They are kept apart in initialWords because they already
			// include it and must not be prefixed again.
			if (pFirstLetter != '0' && IsEndsWithGeresh && pMaxResults > 0) {
				initialWords = MyDataBase.SortedFindWordForInitials(pFirstLetter + pWord, pMaxResults);
				if (initialWords.Count > 0) {
					pMaxResults -= initialWords.Count;
				}
			}
			// Initials for pWord itself are searched only when the recursion below will not peel
			// this word, which is the same test negated.
			if (IsEndsWithGeresh && !((pWord.Length > 2 || (IsEndsWithGeresh && pWord.Length > 1)) && Dot.IsMosheVechalev(pWord[0]) && (pFirstLetter == '0' || pWord[0] != pFirstLetter) && pMaxResults > 0))
				FoundedInitialWords = MyDataBase.SortedFindWordForInitials(pWord, pMaxResults);
			if (FoundedInitialWords.Count > 0) {
				FoundedWords.AddRange(FoundedInitialWords);
				pMaxResults -= FoundedInitialWords.Count;
			}
			if (pMaxResults > 0) {
				FoundedInitialWords = MyDataBase.FindMishkalim(pWord);
				if (FoundedInitialWords.Count > 0) {
					FoundedWords.AddRange(FoundedInitialWords);
					pMaxResults -= FoundedInitialWords.Count;
				}
			}
			// Peels a leading prefix letter and recurses on the rest, but not when it equals the
			// letter just peeled, so one letter is not stacked on itself. The stem must keep two
			// letters, or one when IsEndsWithGeresh is set.
			if ((pWord.Length > 2 || (IsEndsWithGeresh && pWord.Length > 1)) && Dot.IsMosheVechalev(pWord[0]) && (pFirstLetter == '0' || pWord[0] != pFirstLetter) && pMaxResults > 0) {
				FoundedInitialWords = FindwordsByOrder(pWord.Substring(1), IsEndsWithGeresh, pOnePrefixKind, pMaxResults, pWord[0]);
				if (FoundedInitialWords.Count > 0) {
					FoundedWords.AddRange(FoundedInitialWords);
					pMaxResults -= FoundedInitialWords.Count;
				}
			}
			// Unwinding a peeled letter: results come back without it and are rebuilt with it in
			// front.
			if (pFirstLetter != '0') {
				FoundedInitialWords.Clear();
				List<Milla> FilteredWords = new List<Milla>();
				foreach (Milla Tmp in FoundedWords) {
					// Drops words whose dotted form starts with 'ו' and whose prefix already has
					// 'ו'. With pOnePrefixKind set, it also drops words whose prefix already has
					// the peeled letter, so a peeled 'ה' rejects a candidate with Tehiliyot "ה".
					if (!((Tmp.Dotted[0] == 'ו') && Tmp.Tehiliyot.Contains('ו')) && (!Tmp.Tehiliyot.Contains(pFirstLetter) || (pOnePrefixKind == false))) {
						FilteredWords.Add(Tmp);
					}
				}
				// Only the words that passed the filter get the prefix.
				FoundedWords = FilteredWords;
				for (i = 0; i < FilteredWords.Count; i++) {
					bool IsShurukOrHolam, IsShuruk_Milel;
					if (FoundedWords[i].Kind == Nikkud.Sug.Poal) {
						Zeman Zman = ((Poal)FoundedWords[i]).Zeman;
						// Future verbs request the accented shuruk form. Participles, and action
						// nouns with no Mussa, allow shuruk or holam, and nouns always allow them.
						IsShuruk_Milel = Zman == Zeman.Atid;
						IsShurukOrHolam = Zman == Zeman.Benoni || (Zman == Zeman.ShemPeula && ((Poal)FoundedWords[i]).Mussa == Guf.None);
					} else {
						IsShurukOrHolam = true;
						IsShuruk_Milel = false;
					}
					List<MillaWithTehiliyot> RetWords = Dot.FixWordWithMoshwVechalev(pFirstLetter, FoundedWords[i].Dotted, IsShuruk_Milel, IsShurukOrHolam);
					for (j = 0; j < RetWords.Count; j++) {
						// A word that already has prefixes does not take the variants flagged
						// Known.
						if (FoundedWords[i].Tehiliyot.Length > 0 && RetWords[j].Known == true)
							continue;
						if (FoundedWords[i].Kind == Sug.Shem) {
							// NotDotted becomes the peeled letter plus this call's stem. The
							// constructor derives Tehiliyot from its length over
							// OriginalNotDotted, so the prefix grows by one letter at each level
							// of recursion.
							FoundedInitialWords.Add(new Noun(pFirstLetter + Word, RetWords[j].Word, FoundedWords[i].OriginalNotDotted, FoundedWords[i].OriginalDotted, FoundedWords[i].LastUpdated, IsEndsWithGeresh, FoundedWords[i].Shiyuch, FoundedWords[i].BgdKftWithoutDagesh, FoundedWords[i].Known || RetWords[j].Known));
						} else if (FoundedWords[i].Kind == Nikkud.Sug.Poal) {
							Poal TmpPoal = (Poal)FoundedWords[i];
							FoundedInitialWords.Add(new Poal(TmpPoal.Gizra, TmpPoal.Shoresh, TmpPoal.MishkalNo, pFirstLetter + Word, RetWords[j].Word, FoundedWords[i].OriginalNotDotted, FoundedWords[i].OriginalDotted, TmpPoal.Zeman, TmpPoal.Binyan, TmpPoal.Guf, TmpPoal.Mussa, TmpPoal.BgdKftWithoutDagesh, TmpPoal.Known || RetWords[j].Known, TmpPoal.LastUpdated, TmpPoal.LastUpdatedSecond, TmpPoal.PreviousMilla));
						}
					}
				}
				FilteredWords = initialWords.Where(t => !((t.Dotted[0] == 'ו') && t.Tehiliyot.Contains('ו')) && (!t.Tehiliyot.Contains(pFirstLetter) || (pOnePrefixKind == false))).ToList();
				FoundedInitialWords.AddRange(FilteredWords);
				// The filtered initials are appended without prefix fixing, after the rebuilt
				// words.
				return FoundedInitialWords;
			} else return FoundedWords;
		}

		public List<Milla> FindWordOptions(string pCurrWord, bool pIsLastCharGeresh, bool pOnlyOneInitial, int pMaxResultsNum, bool pFullKetivOnly, Milla pPreviousWord) {
			int i;

			// Matches a preceding "מה" whose original dotted form ends in patah and he.
			bool pMaBefore = pPreviousWord != null && pPreviousWord.OriginalNotDotted == "מה" && pPreviousWord.OriginalDotted.EndsWith("ַה");
			bool pIsLastWordEndsWithOpenHavara = pPreviousWord != null && pPreviousWord.Dotted.EndsWithOpenHavara();
			List<Milla> WordsInList = מצא_מופעים(pCurrWord, pMaBefore, pIsLastWordEndsWithOpenHavara, pIsLastCharGeresh, pOnlyOneInitial, pMaxResultsNum, pFullKetivOnly);
			// PreviousMilla is attached and the list sorted only when there is more than one
			// candidate, so a single result keeps its PreviousMilla unchanged.
			if (WordsInList.Count > 1) {
				if (pPreviousWord != null)
					for (i = 0; i < WordsInList.Count; i++)
						WordsInList[i].PreviousMilla = pPreviousWord;

				WordsInList.Sort();
			}
			if (pFullKetivOnly) {
				// Walks backwards so RemoveAt does not shift entries still to be checked. A word
				// is removed when its bare dotted letters differ in count from NotDotted and it is
				// Bituy, or Kisur whose letters do not start with NotDotted.
				for (i = WordsInList.Count - 1; i >= 0; i--)
					if (WordsInList[i].Dotted.WithoutDots().Length != WordsInList[i].NotDotted.Length &&
						(WordsInList[i].Shiyuch == שיוך.Bituy || (WordsInList[i].Shiyuch == שיוך.Kisur && !WordsInList[i].Dotted.WithoutDots().StartsWith(WordsInList[i].NotDotted))))
						WordsInList.RemoveAt(i);
			}
			for (i = 0; i < WordsInList.Count; i++) {
				// A noun is flagged MayDelete when another noun that is not Equals to it has the
				// same dotted form and a prefix of the same length.
				if (WordsInList[i].Kind == Sug.Shem && WordsInList.FirstOrDefault(t => t.Dotted == WordsInList[i].Dotted && t.Kind == Sug.Shem
					&& t.Tehiliyot.Length == WordsInList[i].Tehiliyot.Length && t.Equals(WordsInList[i]) == false) != null) {
					WordsInList[i].MayDelete = true;
					continue;
				}
				WordsInList[i].MayDelete = false;
			}
			return WordsInList;
		}

		private List<Milla> מצא_מופעים(string פ_מילה_נוכחית, bool pLastWordMa, bool pIsLastWordEndsWithOpenHavara, bool פ_נגמר_בגרש, bool פ_רק_תחילית_אחת, int פ_מספר_תוצאות_מרבי, bool pFullKetivOnly) {
			List<Milla> מילה_תחזור = new List<Milla>();
			Milla MillaEdit;
			List<bool> IsPlusDageshKal = new List<bool>();
			// The top-level search is followed by the doubled-yod and then doubled-vav variants,
			// each using what is left of the budget.
			מילה_תחזור = FindwordsByOrder(פ_מילה_נוכחית, פ_נגמר_בגרש, פ_רק_תחילית_אחת, פ_מספר_תוצאות_מרבי, '0');
			פ_מספר_תוצאות_מרבי -= מילה_תחזור.Count;

			int o;
            List<Milla> tmpRetWord = GetKetivHaserWords(פ_מילה_נוכחית, 'י', פ_נגמר_בגרש, פ_רק_תחילית_אחת, פ_מספר_תוצאות_מרבי, pFullKetivOnly);
			if (tmpRetWord.Count > 0) {
				פ_מספר_תוצאות_מרבי -= tmpRetWord.Count;
				מילה_תחזור.AddRange(tmpRetWord);
			}

			tmpRetWord = GetKetivHaserWords(פ_מילה_נוכחית, 'ו', פ_נגמר_בגרש, פ_רק_תחילית_אחת, פ_מספר_תוצאות_מרבי, pFullKetivOnly);
			if (tmpRetWord.Count > 0) {
				פ_מספר_תוצאות_מרבי -= tmpRetWord.Count;
				מילה_תחזור.AddRange(tmpRetWord);
			}
			// o fixes the loop bound at the count before copies are appended, so the copies made
			// below are never visited.
			o = מילה_תחזור.Count;
			// The flag list starts parallel to the results. All later additions are false, so no
			// appended copy receives AddDageshKal and each copy keeps BgdKftWithoutDagesh.
			for (int Itr = 0; Itr < מילה_תחזור.Count; Itr++)
				IsPlusDageshKal.Add(false);
			for (int Itr = 0; Itr < o; Itr++) {
				// A candidate gets dagesh kal when it starts with a begedkefet letter. It also
				// does when the previous word ends in an open syllable, the candidate does not
				// start with shuruk vav and the typed first letter is not one that rejects dagesh.
				if (Dot.IsBegedKefet(מילה_תחזור[Itr].Dotted[0])
					|| (pIsLastWordEndsWithOpenHavara && !מילה_תחזור[Itr].Dotted.StartsWith("וּ") && !Dot.IsAntiDagesh(פ_מילה_נוכחית[0]))) {
					IsPlusDageshKal[Itr] = true;
					// A dagesh-less copy is also offered after an open syllable unless the word
					// has a prefix whose first three dotted characters appear in the
					// slash-separated list. A copy is also offered for one-character words and for
					// two-character words ending in geresh.
					if ((pIsLastWordEndsWithOpenHavara && (מילה_תחזור[Itr].Tehiliyot.Length <= 0 || !"בְפ/בְב/כְכ".Contains(מילה_תחזור[Itr].Dotted.Substring(0, 3)))) || מילה_תחזור[Itr].Dotted.Length == 1
						|| (מילה_תחזור[Itr].Dotted.Length == 2 && מילה_תחזור[Itr].Dotted.Last() == '\'')) {
						IsPlusDageshKal.Add(false);
						MillaEdit = מילה_תחזור[Itr].Shichpul();
						MillaEdit.BgdKftWithoutDagesh = true;
						מילה_תחזור.Add(MillaEdit);
					}
				} else
					IsPlusDageshKal.Add(false);
			}
			for (o = 0; o < מילה_תחזור.Count; o++) {
				if (IsPlusDageshKal[o] == true)
					מילה_תחזור[o].AddDageshKal();
			}
			return מילה_תחזור;
		}

		private List<Milla> GetKetivHaserWords(string pWord, char pDoubleChar, bool pIsEndsWithGeresh, bool pOneTehilit, int pResultsNum, bool pFullKetiv) {
			List<Milla> retWord = GetKetivHaserWords(pWord, pDoubleChar, pIsEndsWithGeresh, pOneTehilit, pResultsNum);
			if (pFullKetiv) {
				for (int i = 0; i < retWord.Count; i++) {
					// In full-spelling mode each dotted result is rewritten toward the typed
					// spelling, and NotDotted is reset to its bare letters to match.
					retWord[i].Dotted = retWord[i].Dotted.TurnHaserToMale(pWord);
					retWord[i].NotDotted = retWord[i].Dotted.WithoutDots();
				}
			}
			return retWord;
		}

		private List<Milla> GetKetivHaserWords(string pWord, char pDoubleChar, bool pIsEndsWithGeresh, bool pOneTehilit, int pResultsNum) {
			int i, Index;
			List<Milla> ret = new List<Milla>();
			// Only the first doubled letter is handled, and only when it is not at the start. With
			// no doubling the list stays empty and no search is made.
			i = pWord.IndexOf(pDoubleChar.ToString() + pDoubleChar);
			if (i != -1 && i != 0) {
				// One copy of the doubled letter is removed, and the shorter stem is searched as
				// an ordinary word.
				string matan = pWord.Remove(i, 1);
				ret = FindwordsByOrder(matan, pIsEndsWithGeresh, pOneTehilit, pResultsNum, '0');
				for (int j = ret.Count - 1; j >= 0; j--) {
					// Each result is checked at the dotted position of the removed letter. A
					// missing position discards it, and a last position keeps it.
					Index = Dot.IndexInDottedWord(matan, ret[j].Dotted, i);
					bool Keep;
					if (Index != -1) {
						// The letter is treated as a vowel letter when no vowel sign follows it,
						// or for vav when it is shuruk or holam male. Such readings are dropped,
						// except yod followed by "וּ" or "וֹ". Readings with a vowel sign on the
						// letter are kept.
						if (Index < ret[j].Dotted.Length - 1 &&
							((Dot.IsNikkud(ret[j].Dotted[Index + 1]) == false) ||
								(pDoubleChar == 'ו' && (
										(ret[j].Dotted[Index + 1] == '\u05BC' && (ret[j].Dotted.Length <= Index + 2 || !Dot.IsNikkud(ret[j].Dotted[Index + 2]))) ||
										(ret[j].Dotted[Index + 1] == '\u05B9' && (!Dot.IsNikkud(ret[j].Dotted[Index - 1]) || ret[j].Dotted[Index - 1] == '\u05BC'))
									))))
							Keep = pDoubleChar == 'י' && Index < ret[j].Dotted.Length - 2 &&
								(ret[j].Dotted.Substring(Index + 1, 2) == "וּ" || ret[j].Dotted.Substring(Index + 1, 2) == "וֹ");
						else
							Keep = true;
					} else
						Keep = false;
					if (!Keep)
						ret.RemoveAt(j);
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the dotted form of each word in list order.
		/// </summary>
		private string[] קבל_רשימת_מילים(List<Milla> pWordsInList) {
			string[] PassWordsInList = new string[pWordsInList.Count];
			for (int i = 0; i < pWordsInList.Count; i++)
				PassWordsInList[i] = pWordsInList[i].Dotted;
			return PassWordsInList;
		}
		public void SaveOnDisk(bool pAsync) {
			MyDataBase.SaveOnDisk(pAsync);
		}
		public void UpdateLastDate(Milla pWord) {
			// Nouns are dated by their original spellings. Verbs are dated by root and gizra, and
			// their mishkal is dated as well.
			if (pWord.Kind == Sug.Shem)
				MyDataBase.UpdateDate(pWord.OriginalNotDotted, pWord.OriginalDotted);
			else {
				MyDataBase.UpdateDate(((Poal)pWord).Shoresh, ((Poal)pWord).Gizra);
				MyDataBase.UpdateMishkalDate(((Poal)pWord).MishkalNo);
			}
		}
		public void Save(Milla NewWord) {
			// Nouns are saved by their original spellings and verbs by root and gizra.
			if (NewWord.Kind == Nikkud.Sug.Shem)

				MyDataBase.Save(NewWord.OriginalNotDotted, NewWord.OriginalDotted);
			else
				MyDataBase.Save(((Poal)NewWord).Shoresh, ((Poal)NewWord).Gizra);
		}
		public void SaveShoresh(string NewShoresh, Gizra pGizra) {
			MyDataBase.Save(NewShoresh, pGizra);
		}
		public List<int> Delete(Milla pWord) {
			//דיאקריטיות
			List<int> DiacriticsIndexes = new List<int>();
			// Nouns are removed by their original spellings; verbs are removed by root alone.
			if (pWord.Kind == Sug.Shem)
				MyDataBase.Delete(pWord.OriginalNotDotted, pWord.OriginalDotted);
			else
				MyDataBase.Delete(((Poal)pWord).Shoresh);

			return DiacriticsIndexes;
		}
		public int GetNextMishkalId() {
			return MyDataBase.GetNextMishkalId();
		}
		public void InsertMishkal(MishkalRecord NewMishkal) {
			MyDataBase.InsertMishkal(NewMishkal);
		}
		public List<Pasuk> FindWordsInTanach(List<string> pWords) {
			return MyDataBase.FindWordsInTanach(pWords);
		}
		internal object GetAllMishkalim() {
			return MyDataBase.GetAllMishkalim();
		}
		internal void ShowMishkalimTable() {
			MyDataBase.ShowMishkalimTable();
		}
		internal void ShowShorashimTable() {
			MyDataBase.ShowShorashimTable();
		}
	}
}
