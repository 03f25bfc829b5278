using System.Collections.Generic;

namespace Nikkud
{
    /// <summary>
    /// A verse found by FindWordsInTanach: its matching words and where it stands.
    /// </summary>
    class Pasuk
    {
        public List<TanachMilla> Words = new List<TanachMilla>();
        public MillaLocation Location;
    }
}
