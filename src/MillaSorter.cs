/*
 * Keeps static state that is shared while text is handled word by word. It holds the current and
 * previous word text, the next word, the characters between words, a stack of earlier Milla
 * objects and a MuqqafotRecord list. AddPreviousMilla pushes onto the stack and RemovePrevMilla
 * pops from it, so PrevMilla is the top entry or null. The IsLastWord checks read that top entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace Nikkud
{
    internal static class MillaSorter
    {
        static string _golem;
        static string _prevGolem;
        static Milla _prevMilla;
        static string _nextMilla;
        static string _charsBetweenCurrAndNextWords;

        public static string Golem { get { return _golem; } set { _golem = value; } }
        public static string PrevGolem { get { return _prevGolem; } set { _prevGolem = value; } }
        public static Milla PrevMilla { get { return _prevMilla; } }
        public static string NextMilla { get { return _nextMilla; } set { _nextMilla = value; } }
        public static string CharsBetweenCurrAndNextWords { get { return _charsBetweenCurrAndNextWords; } set { _charsBetweenCurrAndNextWords = value; } }
        /// <summary>
        /// Stack of earlier words; after any push or pop, its last item is the same object as
        /// _prevMilla.
        /// </summary>
        private static List<Milla> _prevWords = new List<Milla>();

        private static List<MuqqafotRecord> _prevAndCurMuqqafot = new List<MuqqafotRecord>();
        /// <summary>
        /// Builds a new list from each record's Second on every read.
        /// </summary>
        public static List<string> SimdeMillim { get { return _prevAndCurMuqqafot.Select(t => t.Second).ToList(); } }

        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list show through SimdeMillim.
        /// </summary>
        public static void SetPrevAndCurMuqqafot(List<MuqqafotRecord> pRec)
        {
            _prevAndCurMuqqafot = pRec;
        }

        public static bool IsLastWordMa()
        {
            return (_prevMilla != null && _prevMilla.OriginalNotDotted == "מה" && _prevMilla.OriginalDotted.EndsWith("ַה"));
        }

        public static bool IsLastWordEndsWithOpenHavara()
        {
            return (PrevMilla != null && Dot.EndsWithOpenHavara(PrevMilla.Dotted));
        }

        public static bool IsLastWordEndsWithSegolKamas()
        {
            // False when there is no previous word.
            return (PrevMilla != null ? (PrevMilla.Dotted.EndsWith("ָה") || PrevMilla.OriginalDotted.EndsWith("ָ") || PrevMilla.OriginalDotted.EndsWith("ֶה")) : false);
        }

        public static void AddPreviousMilla(Milla pMilla)
        {
            _prevMilla = pMilla;
            _prevWords.Add(pMilla);
        }

        public static void RemovePrevMilla()
        {
            // Popping an empty stack does nothing.
            if (_prevWords.Count > 0)
            {
                _prevWords.RemoveAt(_prevWords.Count - 1);
                if (_prevWords.Count > 0)
                    _prevMilla = _prevWords[_prevWords.Count - 1];
                else
                    _prevMilla = null;
            }
        }

        /// <summary>
        /// Empties the stack and sets PrevMilla to null; Golem, NextMilla and the muqqafot list
        /// stay as they are.
        /// </summary>
        public static void InitializePrevMilla()
        {
            _prevMilla = null;
            _prevWords = new List<Milla>();
        }
    }
}
