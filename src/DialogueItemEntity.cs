/*
 * Holds one serializable dialogue card and lets it be copied and varied. CopyFrom fills this item
 * from another one and builds new binding, group, rule and string-list objects, so later edits to
 * the copy's lists and rules do not reach the source. Variate then replaces the description and
 * adds per-index offsets to the five moral scores. ToMoralArray returns those scores in a fixed
 * axis order.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class DialogueItemEntity : Diskable
{
    public string uniqueName;
    public string characterName;
    public string dialogueTitle;
    public string dialogueDescription;
    /// <summary>
    /// CopyFrom deep-copies both bindings, so on the source item they and their nested group and
    /// rule lists must be non-null.
    /// </summary>
    public StatCheckRuleGroupBindingEntity statCheckRuleGroupBindings;
    public ContactCheckRuleGroupBindingEntity contactCheckRuleGroupBindings;

    public string successMessageTitle;
    public string successMessage;
    public string failMessageTitle;
    public string failMessage;

    public bool isKeyDialogue;
    public bool isMail;
    public bool isEvidence;
    public float mailTime;
    public string emotion;
    public List<string> defaultDialogues;
    public List<string> successDialogues;
    public List<string> failDialogues;

    public List<string> allows;
    public List<string> allowsGroupID;
    public List<string> restricts;
    public List<string> restrictsGroupID;

    public string dialogueType;
    public string ArgumentTitle;
    public int ArgumentGroup;

    /// <summary>
    /// These are the five moral scores. Variate shifts them by adding offsets, and ToMoralArray
    /// reports them.
    /// </summary>
    public float CareHarm;
    public float FairnessCheating;
    public float LoyaltyBetrayal;
    public float AuthoritySubversion;
    public float SanctityDegredation;


    /// <summary>
    /// Overwrites every field declared in this class from originalDialogue and rebuilds each nested
    /// object and list, so the two items share no list or rule object afterwards. On the source,
    /// both binding objects, their group and rule lists and all seven string lists must be
    /// non-null, or a loop throws NullReferenceException partway through. Nothing inherited from
    /// Diskable is assigned here.
    /// </summary>
    public void CopyFrom(DialogueItemEntity originalDialogue)
    {
        uniqueName = originalDialogue.uniqueName;
        characterName = originalDialogue.characterName;
        dialogueTitle = originalDialogue.dialogueTitle;
        dialogueDescription = originalDialogue.dialogueDescription;
        // A new binding object is created instead of copying the reference. Each rule's four
        // values are copied one by one into a new StatCheckRuleEntity, keeping group order and
        // rule order.
        statCheckRuleGroupBindings = new StatCheckRuleGroupBindingEntity();
        statCheckRuleGroupBindings.bindingType = originalDialogue.statCheckRuleGroupBindings.bindingType;
        statCheckRuleGroupBindings.StatCheckRuleGroups = new List<StatCheckRuleGroupEntity>();
        foreach (StatCheckRuleGroupEntity original in originalDialogue.statCheckRuleGroupBindings.StatCheckRuleGroups)
        {
            StatCheckRuleGroupEntity variation = new StatCheckRuleGroupEntity();
            variation.bindingType = original.bindingType;
            List<StatCheckRuleEntity> newRuleList = new List<StatCheckRuleEntity>();
            foreach(StatCheckRuleEntity rule in original.StatChecks)
            {
                StatCheckRuleEntity variationRule = new StatCheckRuleEntity();
                variationRule.maxVal = rule.maxVal;
                variationRule.minVal = rule.minVal;
                variationRule.stat = rule.stat;
                variationRule.modifier = rule.modifier;
                newRuleList.Add(variationRule);
            }
            variation.StatChecks = newRuleList;
            statCheckRuleGroupBindings.StatCheckRuleGroups.Add(variation);
        }

        // The contact checks get the same deep copy, with three values per rule.
        contactCheckRuleGroupBindings = new ContactCheckRuleGroupBindingEntity();
        contactCheckRuleGroupBindings.bindingType = originalDialogue.contactCheckRuleGroupBindings.bindingType;
        contactCheckRuleGroupBindings.contactChekRuleGroups = new List<ContactCheckRuleGroupEntity>();
        foreach (ContactCheckRuleGroupEntity original in originalDialogue.contactCheckRuleGroupBindings.contactChekRuleGroups)
        {
            ContactCheckRuleGroupEntity variation = new ContactCheckRuleGroupEntity();
            variation.bindingType = original.bindingType;
            List<ContactCheckRuleEntity> newRuleList = new List<ContactCheckRuleEntity>();
            foreach (ContactCheckRuleEntity rule in original.contactCheckRules)
            {
                ContactCheckRuleEntity variationRule = new ContactCheckRuleEntity();
                variationRule.maxVal = rule.maxVal;
                variationRule.minVal = rule.minVal;
                variationRule.Contact = rule.Contact;
                newRuleList.Add(variationRule);
            }
            variation.contactCheckRules = newRuleList;
            contactCheckRuleGroupBindings.contactChekRuleGroups.Add(variation);
        }

        successMessageTitle = originalDialogue.successMessageTitle;
        successMessage = originalDialogue.successMessage;
        failMessageTitle = originalDialogue.failMessageTitle;
        failMessage = originalDialogue.failMessage;
        isKeyDialogue = originalDialogue.isKeyDialogue;
        isMail = originalDialogue.isMail;
        isEvidence = originalDialogue.isEvidence;
        mailTime = originalDialogue.mailTime;
        emotion = originalDialogue.emotion;
        // Each string list is rebuilt element by element, which keeps order and duplicates. The
        // strings themselves are immutable, so the lists can share them.
        defaultDialogues = new List<string>();
        foreach (string s in originalDialogue.defaultDialogues)
        {
            defaultDialogues.Add(s);
        }
        successDialogues = new List<string>();
        foreach (string s in originalDialogue.successDialogues)
        {
            successDialogues.Add(s);
        }
        failDialogues = new List<string>();
        foreach (string s in originalDialogue.failDialogues)
        {
            failDialogues.Add(s);
        }
        allows = new List<string>();
        foreach (string s in originalDialogue.allows)
        {
            allows.Add(s);
        }
        allowsGroupID = new List<string>();
        foreach (string s in originalDialogue.allowsGroupID)
        {
            allowsGroupID.Add(s);
        }
        restricts = new List<string>();
        foreach (string s in originalDialogue.restricts)
        {
            restricts.Add(s);
        }
        restrictsGroupID = new List<string>();
        foreach (string s in originalDialogue.restrictsGroupID)
        {
            restrictsGroupID.Add(s);
        }
        dialogueType = originalDialogue.dialogueType;
        ArgumentTitle = originalDialogue.ArgumentTitle;
        ArgumentGroup = originalDialogue.ArgumentGroup;
        CareHarm = originalDialogue.CareHarm;
        FairnessCheating = originalDialogue.FairnessCheating;
        LoyaltyBetrayal = originalDialogue.LoyaltyBetrayal;
        AuthoritySubversion = originalDialogue.AuthoritySubversion;
        SanctityDegredation = originalDialogue.SanctityDegredation;
    }
    /// <summary>
    /// Applies variation number index. The description is replaced outright, but the five scores
    /// are shifted by addition, so calling this twice adds the offsets twice. For example, CareHarm
    /// 0.2 with careHarmVariations[index] of -0.5 becomes -0.3. The index must be in range for all
    /// six sequences. Otherwise the indexing throws, and any fields set before the failing line
    /// stay changed.
    /// </summary>
    public void Variate(ArgumentVariationEntity argVar, int index)
    {
        dialogueDescription = argVar.textVariations[index];
        AuthoritySubversion += argVar.authoritySubversionVariations[index];
        CareHarm += argVar.careHarmVariations[index];
        SanctityDegredation += argVar.sanctityDegredationVariations[index];
        FairnessCheating += argVar.fairnessCheationgVariations[index];
        LoyaltyBetrayal += argVar.loyaltyBetrayalVariations[index];
    }
    /// <summary>
    /// The order is Authority, Care, Sanctity, Fairness, Loyalty. JuryMoralEntity.ConvertToFloatArr
    /// uses the same order, so position i means the same axis in both arrays.
    /// </summary>
    public float[] ToMoralArray()
    {
        return new float[] { AuthoritySubversion, CareHarm, SanctityDegredation,FairnessCheating,LoyaltyBetrayal};
    }
}
