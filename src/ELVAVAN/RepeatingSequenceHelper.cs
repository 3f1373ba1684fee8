/*
 * Looks for a run of swap entries followed at once by an equally long run that matches it position
 * by position. A match means an equal To or an equal From.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ELVAVAN
{
    public class RepeatingSequenceHelper : MonoBehaviour
    {
        public static bool IsRepeatingArr(List<SwapTuple> swapTuples)
        {
            for (var startIndex = 0; startIndex < swapTuples.Count; startIndex++)
            {
                // Half the remaining entries is the longest run that still leaves room for its
                // follower. For example, 5 entries from index 1 allow lengths 1 and 2. Length 1 is
                // tried first, so any two adjacent entries that share To or From already return
                // true.
                var maxSequenceLength = (swapTuples.Count - startIndex) / 2;
                
                for (var sequenceLength = 1; sequenceLength <= maxSequenceLength; sequenceLength++)
                {
                    var foundRepeat = true;
                    
                    for (var offset = 0; offset < sequenceLength; offset++)
                    {
                        if ((swapTuples[(startIndex + offset)].To == swapTuples[(startIndex + sequenceLength + offset)].To)
                            || (swapTuples[(startIndex + offset)].From == swapTuples[(startIndex + sequenceLength + offset)].From)) continue;
                        
                        foundRepeat = false;
                        break;
                    }
                    
                    if (!foundRepeat) continue;
                    
                    return true;
                }
            }

            return false;
        }
    }
}
