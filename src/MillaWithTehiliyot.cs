/*
 * Immutable pair of a word and a flag marking it known, both set once in the constructor.
 */
namespace Nikkud
{
    class MillaWithTehiliyot
    {
        public string Word { get; private set; }
        public bool Known { get; private set; }

        public MillaWithTehiliyot(string pWord, bool pKnown)
        {
            Word = pWord;
            Known = pKnown;
        }
    }
}
