/*
 * Carries a validity flag, an error text and a list of recommended teamim characters.
 */
using System.Collections.Generic;

namespace Nikkud
{
    public class ValidateResult
    {
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
        public List<char> RecommendedTeamim { get; set; }
    }
}
