using UnityEngine;

namespace ELVAVAN
{
	public class WordHelper : MonoBehaviour
	{
        /// <summary>
        /// Counts runs of non-whitespace. Empty or all-whitespace input gives 0, and "  a  bc "
        /// gives 2. Null throws.
        /// </summary>
        public static int WordCount(string s)
        {
            int count = 0;
            int i = 0;

            // skip spaces in the front of the string
            for (; i < s.Length && char.IsWhiteSpace(s[i]); i++) ;

            while (i < s.Length)
            {
                // skip the letters of the word
                for (; i < s.Length && !char.IsWhiteSpace(s[i]); i++) ;
                count += 1;
                // skip all whitespaces
                for (; i < s.Length && char.IsWhiteSpace(s[i]); i++) ;
            }
            return count;
        }
    }

}
