/*
 * Holds a Binyan together with an integer Grade, both set by the constructor.
 */
namespace Nikkud
{
    public class ActiveBinyanOfShoresh
    {
        public Binyan Binyan;
        public int Grade;

        public ActiveBinyanOfShoresh(Binyan pBinyan, int pGrade)
        {
            Binyan = pBinyan;
            Grade = pGrade;
        }
    }
}
