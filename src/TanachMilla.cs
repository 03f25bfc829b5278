using System.Linq;

namespace Nikkud
{
    /// <summary>
    /// One word of the Tanach text as written, with points and teamim.
    /// </summary>
    class TanachMilla
    {
        public string WithTeamim { get; private set; }

        /// <summary>
        /// The letters only, to compare with a typed word.
        /// </summary>
        public string NotDotted { get; private set; }

        public TanachMilla(string pWithTeamim)
        {
            WithTeamim = pWithTeamim;
            NotDotted = new string(pWithTeamim.Where(Dot.IsOt).ToArray());
        }

        public bool IsFitToWord(string pWord)
        {
            return NotDotted == pWord || Milla.IsShemHashem(NotDotted, pWord);
        }
    }
}
