/*
 * Rolls a prosecutor's four stat values for a case index and derives the skill indices the
 * prosecutor gets. InitialiseProsecutor resets both public fields, adds base skills 0 to 3, raises
 * stats over caseIndex + 1 rounds, then adds up to two extra skills per stat depending on whether
 * it reached 6 or 7.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProsecutorBehaviour : MonoBehaviour
{
    public List<int> selectedProsecSkillIndices;
    public int[] statValues;

    /// <summary>
    /// E.g. caseIndex 3 with picks 2, any, 0, 2 gives 4,4,5,4 then 4,4,6,4 then 5,4,6,4 then
    /// 5,4,7,4, adding skills 5 and 10; stats total 17 + caseIndex for caseIndex 1 or more, and a
    /// negative caseIndex leaves all stats 0.
    /// </summary>
    public void InitialiseProsecutor(int caseIndex)
    {
        if (selectedProsecSkillIndices == null)
        {
            selectedProsecSkillIndices = new List<int>();
        }
        else
        {
            selectedProsecSkillIndices.Clear();
        }

        statValues = new int[4];

        Debug.Log("Initialising prosecutor for case index:" + caseIndex); 

        selectedProsecSkillIndices.Add(0);
        selectedProsecSkillIndices.Add(1);
        selectedProsecSkillIndices.Add(2);
        selectedProsecSkillIndices.Add(3);

        for (int i = 0; i <= caseIndex; i++)
        {
            int statPick = Random.Range(0, 4); // returns answer between min 0 and max 3, both inclusive

            // Round 0 sets one randomly chosen stat to 5 and the rest to 4.
            if (i == 0)
            {
                if(statPick == 0)
                {
                    statValues[0] = 5;
                    statValues[1] = 4;
                    statValues[2] = 4;
                    statValues[3] = 4;
                }
                else if(statPick == 1)
                {
                    statValues[0] = 4;
                    statValues[1] = 5;
                    statValues[2] = 4;
                    statValues[3] = 4;
                }
                else if(statPick == 2)
                {
                    statValues[0] = 4;
                    statValues[1] = 4;
                    statValues[2] = 5;
                    statValues[3] = 4;
                }
                else if(statPick == 3)
                {
                    statValues[0] = 4;
                    statValues[1] = 4;
                    statValues[2] = 4;
                    statValues[3] = 5;
                }                
            }
            else if (i == 1)
            {
                // Round 1 ignores its pick and raises the single stat that round 0 set to 5, so it
                // becomes 6.
                if(statValues[0] == 5)
                {
                    statValues[0]++;
                }
                if(statValues[1] == 5)
                {
                    statValues[1]++;
                }
                if(statValues[2] == 5)
                {
                    statValues[2]++;
                }
                if(statValues[3] == 5)
                {
                    statValues[3]++;
                }
            }
            else
            {
                // Later rounds add 1 to a random stat with no cap.
                statValues[statPick]++;
            }
        }

        //-------------Final ability to learn per skill:

        //Intelligence
        if(statValues[0] >= 6)
        {
            // Stat 0 adds 4 then 8, stat 1 adds 7 then 9, stat 2 adds 5 then 10, stat 3 adds 6
            // then 11, at thresholds 6 and 7.
            selectedProsecSkillIndices.Add(4);
        }
        if(statValues[0] >= 7)
        {
            selectedProsecSkillIndices.Add(8);
        }

        //Perception
        if(statValues[1] >= 6)
        {
            selectedProsecSkillIndices.Add(7);
        }
        if(statValues[1] >= 7)
        {
            selectedProsecSkillIndices.Add(9);
        }

        //Charisma
        if(statValues[2] >= 6)
        {
            selectedProsecSkillIndices.Add(5);
        }
        if(statValues[2] >= 7)
        {
            selectedProsecSkillIndices.Add(10);
        }

        //Endurance
        if(statValues[3] >= 6)
        {
            selectedProsecSkillIndices.Add(6);
        }
        if(statValues[3] >= 7)
        {
            selectedProsecSkillIndices.Add(11);
        }
    }
}
