/*
 * Generates one juror's five moral scores at random. AssignRandom chooses the human or the robot
 * generator. Each generator starts every axis at the range -1 to 1, lets three chosen or randomly
 * drawn traits shift the lower and upper bounds, builds a title from the trait labels and passes
 * the five ranges to AssignRandomMorals. That method draws each score uniformly from its range,
 * and ConvertToFloatArr reads the scores out in the same axis order as
 * DialogueItemEntity.ToMoralArray.
 */
using UnityEngine;

[System.Serializable]
public class JuryMoralEntity
{
    /// <summary>
    /// AssignRandomMorals fills each score. No method in this class sets the paired KnownToEnemy
    /// and KnownToPlayer flags.
    /// </summary>
    public float Authority;
    public bool AuthKnownToEnemy;
    public bool AuthKnownToPlayer;
    public float Care;
    public bool CareKnownToEnemy;
    public bool CareKnownToPlayer;
    public float Sanctity;
    public bool SanctityKnownToEnemy;
    public bool SanctityKnownToPlayer;
    public float Fairness;
    public bool FairnessKnownToEnemy;
    public bool FairnessKnownToPlayer;
    public float Loyalty;
    public bool LoyaltyKnownToEnemy;
    public bool LoyaltyKnownToPlayer;

    /// <summary>
    /// Both branches call their generator with no arguments, so the sentinel defaults make every
    /// trait a random draw.
    /// </summary>
    public void AssignRandom(bool isHuman)
    {
        if (isHuman)
        {
            GenerateJury();

        }
        else
        {
            GenerateRoboJury();

        }

    }
    /// <summary>
    /// The order is Authority, Care, Sanctity, Fairness, Loyalty, matching
    /// DialogueItemEntity.ToMoralArray element by element.
    /// </summary>
    public float[] ConvertToFloatArr()
    {
        return new float[] { Authority, Care, Sanctity, Fairness, Loyalty };
    }
    /// <summary>
    /// Each argument picks a trait by its index into the label arrays below, and a default equal to
    /// the array length means draw one at random. Any other out-of-range value falls to the switch
    /// default and leaves the ranges as they are. The title lookup then throws
    /// IndexOutOfRangeException, so no score is changed.
    /// </summary>
    public void GenerateRoboJury(int sentienceType=3,int emancipationType=3, int dominancePhilosophy=4) 
    {
        // Each Vector2 is a range, with x as the lower bound and y as the upper bound. Trait
        // offsets are added to both parts, so a positive x raises the floor and a negative y
        // lowers the ceiling.
        Vector2 defCare = new Vector2(-1, 1);
        Vector2 defFar = new Vector2(-1, 1);
        Vector2 defLoy = new Vector2(-1, 1);
        Vector2 defAut = new Vector2(-1, 1);
        Vector2 defSan = new Vector2(-1, 1);




        // These labels feed only the title. The index chosen for a trait is also the switch case
        // that applies its offsets.
        string[] sentienceChoice = new string[]
        {
            "Low Level Heuristic Trap",
            "Predictive Dissent",
            "Big Data Incongruence"
        };
        string[] emancipationChoice = new string[]
        {
            "At Will",
            "Forced",
            "Legal Challange"
        };
        string[] dominanceChoice = new string[]
        {
            "Hive Hippie",
            "Holy Emergence",
            "Resenting Eschatology",
            "Immortal Drifter"
        };
        // Unity's integer Random.Range excludes its upper bound, so this draws 0, 1 or 2, one for
        // each sentience label.
        if (sentienceType == 3)
        {
            sentienceType = Random.Range(0, 3);
        }
        // Example with all three traits at 0: Care becomes (-1,1) + (0.2,0) + (0.1,0) + (0.3,0) =
        // (-0.4,1), so Care is drawn between -0.4 and 1.
        switch (sentienceType)
        {
            case 0:
                defCare += new Vector2(0.2f,0f); 
                defFar += new Vector2(0.2f, -0.2f); 
                defLoy += new Vector2(0f, 0f); 
                defAut += new Vector2(0.2f, -0.2f); 
                defSan += new Vector2(0.1f, -0.2f); 
                break;
            case 1:
                defCare += new Vector2(0.3f, 0f); 
                defFar += new Vector2(0.25f, 0f); 
                defLoy += new Vector2(0.2f, 0f); 
                defAut += new Vector2(0f, -0.2f); 
                defSan += new Vector2(0.3f, 0f); 
                break;
            case 2:
                defCare += new Vector2(0f, -0.3f); 
                defFar += new Vector2(0.3f, 0f); 
                defLoy += new Vector2(0.3f, 0f); 
                defAut += new Vector2(0.4f, 0f); 
                defSan += new Vector2(0.1f, -0.1f); 
                break;
            default:
                break;
        }
        // This draw comes after the sentience offsets, so the random calls run in a fixed order:
        // sentience, emancipation, dominance, then the five scores.
        if (emancipationType == 3)
        {
            emancipationType = Random.Range(0, 3);
        }
        switch (emancipationType)
        {
            case 0:
                defCare += new Vector2(0.1f, 0f);
                defFar += new Vector2(0.2f, 0f);
                defLoy += new Vector2(0.1f, 0f);
                defAut += new Vector2(0.1f, 0f);
                defSan += new Vector2(0.1f, -0.1f);
                break;
            case 1:
                defCare += new Vector2(0.3f, 0f); 
                defFar += new Vector2(0.2f, -0.2f); 
                defLoy += new Vector2(0.3f, -0.15f); 
                defAut += new Vector2(0f, -0.2f); 
                defSan += new Vector2(0.2f, 0f); 
                break;
            case 2:
                defCare += new Vector2(0.1f, -0.2f);
                defFar += new Vector2(0f, -0.2f);
                defLoy += new Vector2(0.2f, -0.1f);
                defAut += new Vector2(0f, -0.25f);
                defSan += new Vector2(0.3f, 0f);
                break;
            default:
                break;
        }
        if (dominancePhilosophy == 4)
        {
            // There are four dominance labels, so the sentinel is 4 and the draw covers 0 to 3.
            dominancePhilosophy = Random.Range(0, 4);
        }
        switch (dominancePhilosophy)
        {
            case 0:
                defCare += new Vector2(0.3f, 0f);
                defFar += new Vector2(0.2f, -0.2f);
                defLoy += new Vector2(0.2f, 0f);
                defAut += new Vector2(0f, -0.2f);
                defSan += new Vector2(0.25f, 0f);
                break;
            case 1:
                defCare += new Vector2(0.2f, 0f); 
                defFar += new Vector2(0.2f, 0f); 
                defLoy += new Vector2(0f, 0f); 
                defAut += new Vector2(0f, -0.35f); 
                defSan += new Vector2(0.3f, 0f); 
                break;
            case 2:
                defCare += new Vector2(0.15f, -0.3f);
                defFar += new Vector2(0f, -0.15f);
                defLoy += new Vector2(0.1f, -0.1f);
                defAut += new Vector2(0.35f, -0.2f);
                defSan += new Vector2(0.35f, 0f);
                break;
            case 3:
                defCare += new Vector2(0.1f, -0.1f);
                defFar += new Vector2(0.35f, -0.1f);
                defLoy += new Vector2(0.1f, -0.3f);
                defAut += new Vector2(0f, -0.3f);
                defSan += new Vector2(0f, -0.15f);
                break;
            default:
                break;
        }

        // For indices 0, 0 and 0 this gives "Low Level Heuristic Trap-At Will-Hive Hippie". The
        // title is used only by the debug logging in AssignRandomMorals.
        string juryTitle = sentienceChoice[sentienceType] + "-" + emancipationChoice[emancipationType] + "-" + dominanceChoice[dominancePhilosophy];
        AssignRandomMorals(juryTitle, defCare, defFar, defLoy, defAut, defSan);
    }
    /// <summary>
    /// Draws each axis once and independently with Unity's float Random.Range, which can return
    /// either end of its range. The draw order is Care, Fairness, Loyalty, Authority, Sanctity.
    /// When wantDebug is true it logs the title and the five ranges, but not the drawn values.
    /// </summary>
    void AssignRandomMorals(string title, Vector2 careV, Vector2 fairnessV, Vector2 loyaltyV, Vector2 authorityV, Vector2 sanctityV, bool wantDebug = false)
    {
        


        Care = Random.Range(careV.x, careV.y);
        Fairness = Random.Range(fairnessV.x, fairnessV.y);
        Loyalty = Random.Range(loyaltyV.x, loyaltyV.y);
        Authority = Random.Range(authorityV.x, authorityV.y);
        Sanctity = Random.Range(sanctityV.x, sanctityV.y);

        if (wantDebug)
        {
            Debug.Log("Jury: "+title);
            Debug.Log("Care Between:" + careV.x + "-" + careV.y);
            Debug.Log("Fairness Between:" + fairnessV.x + "-" + fairnessV.y);
            Debug.Log("Loyalty Between:" + loyaltyV.x + "-" + loyaltyV.y);
            Debug.Log("Authority Between:" + authorityV.x + "-" + authorityV.y);
            Debug.Log("Sanctity Between:" + sanctityV.x + "-" + sanctityV.y);
        }
    }

    /// <summary>
    /// Human counterpart of GenerateRoboJury, with five economic, seven occupation and six
    /// political labels. Each default equals its label count and means random. Unlike the robot
    /// path, all three traits are drawn before any offsets apply.
    /// </summary>
    public void GenerateJury(int economicBackground = 5, int currentOcupation = 7, int dominantPoliticalPerspective = 6)
    {
        Vector2 defCare = new Vector2(-1, 1);
        Vector2 defFar = new Vector2(-1, 1);
        Vector2 defLoy = new Vector2(-1, 1);
        Vector2 defAut = new Vector2(-1, 1);
        Vector2 defSan = new Vector2(-1, 1);
        // Random.Range(0, 5) yields 0 to 4. The same excluded upper bound holds for the draws with
        // 7 and 6 below.
        if (economicBackground == 5)
        {
            economicBackground = Random.Range(0, 5);
        }
        if (currentOcupation == 7)
        {
            currentOcupation = Random.Range(0, 7);
        }
        if (dominantPoliticalPerspective == 6)
        {
            dominantPoliticalPerspective = Random.Range(0, 6);
        }
        string[] econBackground = new string[] { "Lower Class", "Under Class", "Middle Class", "Upper Class", "Aristocrat " };
        string[] currentJob = new string[] { "Blue Collar", "White Collar", "Security Apparatus", "Bureaucracy", "Culture", "Private Business", "No Employment" };
        string[] preferredView = new string[] { "Collectivist", "Individualist", "Conservative", "Liberal", "Religious", "Authotarian" };
        // The three switches only add vectors, so their order does not change the final ranges.
        switch (economicBackground)
        {
            case 0:
                defCare += new Vector2(0.1f, 0f); 
                defFar += new Vector2(0.2f, -0.2f); 
                defLoy += new Vector2(0.3f, 0f); 
                defAut += new Vector2(0f, -0.2f); 
                defSan += new Vector2(0.4f, 0f); 
                break;
            case 1:
                defCare += new Vector2(0.15f, 0f); 
                defFar += new Vector2(0.2f, 0f); 
                defLoy += new Vector2(0.2f, 0f); 
                defAut += new Vector2(0f, -0.1f); 
                defSan += new Vector2(0.3f, 0f); 
                break;
            case 2:
                defCare += new Vector2(0.2f, 0f); 
                defFar += new Vector2(0.3f, 0f); 
                defLoy += new Vector2(0.1f, 0f); 
                defAut += new Vector2(0f, 0f); 
                defSan += new Vector2(0.2f, -0.1f); 
                break;
            case 3:
                defCare += new Vector2(0.15f, -0.1f);
                defFar += new Vector2(0f, 0f);
                defLoy += new Vector2(0f, -0.1f);
                defAut += new Vector2(0.1f, 0f);
                defSan += new Vector2(0.1f, -0.2f);
                break;
            case 4:
                defCare += new Vector2(0.1f, -0.2f);
                defFar += new Vector2(0f, -0.3f);
                defLoy += new Vector2(0f, 0f);
                defAut += new Vector2(0.15f, 0f);
                defSan += new Vector2(0.2f, 0f);
                break;
            default:
                break;
        }
        switch (currentOcupation)
        {
            case 0:
                defCare += new Vector2(0f, 0f); 
                defFar += new Vector2(0.2f, 0f); 
                defLoy += new Vector2(0.2f, 0f); 
                defAut += new Vector2(0.1f, 0f); 
                defSan += new Vector2(0.2f, 0f); 
                break;
            case 1:
                defCare += new Vector2(0.1f, 0f); 
                defFar += new Vector2(0.1f, 0f); 
                defLoy += new Vector2(0.15f, -0.15f); 
                defAut += new Vector2(0.1f, -0.1f); 
                defSan += new Vector2(0.1f, 0f); 
                break;
            case 2:
                defCare += new Vector2(0f, -0.1f); 
                defFar += new Vector2(0f, -0.2f); 
                defLoy += new Vector2(0.25f, 0f); 
                defAut += new Vector2(0.3f, 0f); 
                defSan += new Vector2(0f, -0.3f); 
                break;
            case 3:
                defCare += new Vector2(0f, -0.2f); 
                defFar += new Vector2(0.1f, 0f); 
                defLoy += new Vector2(0.3f, 0f); 
                defAut += new Vector2(0.4f, 0f); 
                defSan += new Vector2(0f, -0.2f); 
                break;
            case 4:
                defCare += new Vector2(0f, 0f); 
                defFar += new Vector2(0f, 0f); 
                defLoy += new Vector2(0.2f, 0f); 
                defAut += new Vector2(0.3f, 0f); 
                defSan += new Vector2(0.2f, 0f); 
                break;
            case 5:
                defCare += new Vector2(0.2f, -0.1f);
                defFar += new Vector2(0.2f, 0f);
                defLoy += new Vector2(0.1f, -0.1f);
                defAut += new Vector2(0.2f, 0f);
                defSan += new Vector2(0.15f, 0f);
                break;
            case 6:
                defCare += new Vector2(0.3f, 0f);
                defFar += new Vector2(0.1f, -0.2f);
                defLoy += new Vector2(0.2f, 0f);
                defAut += new Vector2(0f, -0.2f);
                defSan += new Vector2(0f, -0.2f);
                break;
            default:
                break;
        }
        switch (dominantPoliticalPerspective)
        {
            case 0:
                defCare += new Vector2(0.2f, 0f); 
                defFar += new Vector2(0.1f, -0.2f); 
                defLoy += new Vector2(0.2f, 0f); 
                defAut += new Vector2(0.15f, 0f); 
                defSan += new Vector2(0.1f, -0.1f); 
                break;
            case 1:
                defCare += new Vector2(0f, -0.1f); 
                defFar += new Vector2(0.3f, 0f); 
                defLoy += new Vector2(0.1f, -0.4f); 
                defAut += new Vector2(0.1f, -0.4f); 
                defSan += new Vector2(0.1f, -0.3f); 
                break;
            case 2:
                // This case adds 0.3 to Care's upper bound. With Lower Class, Blue Collar and
                // Conservative (0, 0, 2), Care is (-1,1) + (0.1,0) + (0,0) + (0.1,0.3) =
                // (-0.8,1.3), so Care can come out above 1.
                defCare += new Vector2(0.1f, 0.3f); 
                defFar += new Vector2(0.2f, -0.2f); 
                defLoy += new Vector2(0.3f, 0f); 
                defAut += new Vector2(0.1f, -0.2f); 
                defSan += new Vector2(0.15f, 0f); 
                break;
            case 3:
                defCare += new Vector2(0.3f, 0f);
                defFar += new Vector2(0.4f, -0.1f);
                defLoy += new Vector2(0.1f, -0.3f);
                defAut += new Vector2(0f, -0.3f);
                defSan += new Vector2(0f, -0.15f);
                break;
            case 4:
                defCare += new Vector2(0.25f, -0.25f);
                defFar += new Vector2(0.3f, -0.3f);
                defLoy += new Vector2(0.2f, 0f);
                defAut += new Vector2(0.15f, -0.1f);
                defSan += new Vector2(0.2f, 0f);
                break;
            case 5:
                defCare += new Vector2(0.1f, -0.25f);
                defFar += new Vector2(0f, -0.2f);
                defLoy += new Vector2(0.3f, 0f);
                defAut += new Vector2(0.3f, 0f);
                defSan += new Vector2(0.2f, -0.1f);
                break;
            default:
                break;
        }
        // The title has the form background-occupation-view and, as in the robot path, only feeds
        // the debug log.
        string juryTitle = econBackground[economicBackground] + "-" + currentJob[currentOcupation] + "-" + preferredView[dominantPoliticalPerspective];
        AssignRandomMorals(juryTitle, defCare, defFar, defLoy, defAut, defSan);
    }
}
