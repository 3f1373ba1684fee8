/*
 * Drives the courtroom skill hexagon: it reveals and hides the twelve skill slots, turns a chosen
 * skill into a number of juror-selection charges, shows that skill's prompt, tracks per-skill
 * cooldowns, and tints the moral hexagon for a dialogue item. A selection goes through
 * PlayerSelect or Select, which grey the slot and hide the ring. Setting the static
 * RemainingCharge to zero then calls HexagonActionDone, which adds a "Make Speech" button;
 * pressing it ticks cooldowns, resets the used skill and clears the probability readouts. Static
 * fields (instance, selectedStatIndex, remainingCharge, isLocked) carry this state between static
 * and instance code, so Awake must run before the charge setter is used.
 */
using UnityEngine;
using UnityEngine.UI;
using Pixelplacement;
using TMPro;
using Pixelplacement.TweenSystem;
using UnityEngine.Events;
using ELVAVAN;
using Febucci.UI;

/// <summary>
/// Extends MonoBehaviourWait so that PlaintiffDecisionEffect can schedule hover, exit and select
/// steps through the inherited Wait(delay, callback).
/// </summary>
public class HexagonUIController : MonoBehaviourWait
{
    /// <summary>
    /// When true, RevealSkills shows all twelve slots and skips the stat thresholds that would
    /// otherwise gate slots 4 to 11.
    /// </summary>
    public bool showAllSkills;

    public CourtroomUIController courtroomUIController;
    public CourtroomArgumentsUIController courtroomArgumentsUIController;
    public CourtroomController cController;

    public Text chargeCountText;

    public Image mainHexContent;
    /// <summary>
    /// Selectables, SelectablesContent, GreyedStats, ColoredStats and the cooldown arrays are
    /// parallel and share one skill index from 0 to 11, so each must hold an entry for every slot
    /// that is used.
    /// </summary>
    public Image[] Selectables;
    public Image[] SelectablesContent;
    public Sprite cancelSpriteColored;
    public Sprite cancelSpriteGreyed;
    public Sprite[] GreyedStats;
    public Sprite[] ColoredStats;

    /// <summary>
    /// Full cooldown length per skill, in decision turns; it is the denominator for each mask's
    /// fill amount.
    /// </summary>
    public int[] SkillCooldowns;
    public Image[] SkillCooldownMasks;
    /// <summary>
    /// Turns still left per skill; zero means ready, and DecreaseCooldowns stops counting at zero.
    /// </summary>
    public int[] CurrentCooldowns;

    public Image careHexagon;
    public Image fairnessHexagon;
    public Image loyaltyHexagon;
    public Image sanctityHexagon;
    public Image[] authorityHexagon;

    public Image careJuryHexagon;
    public Image fairnessJuryHexagon;
    public Image loyaltyJuryHexagon;
    public Image sanctityJuryHexagon;
    public Image[] authorityJuryHexagon;

    /// <summary>
    /// Indexed by the rounded magnitude of a moral value divided by 0.5, so each array needs one
    /// more entry than the largest possible step count.
    /// </summary>
    public Color[] hexagonGreens;
    public Color[] hexagonReds;

    /// <summary>
    /// Set by Select and cleared by ResetHexagon; PlayerSelect only starts a skill while it is
    /// false.
    /// </summary>
    public bool isStatSelected;
    /// <summary>
    /// Skill whose prompt and cooldown are in play; -1 means none. It is static so the static
    /// charge setter can pick the matching prompt.
    /// </summary>
    public static int selectedStatIndex;
    /// <summary>
    /// Backing store for RemainingCharge; assigning it directly skips the side effects in the
    /// property setter.
    /// </summary>
    public static int remainingCharge;
    /// <summary>
    /// The setter reacts to transitions. Any assignment of 0 finishes the hexagon action, and a
    /// move from 0 to a positive value re-shows the skill prompt. Reassigning the same positive
    /// value does nothing further.
    /// </summary>
    public static int RemainingCharge
    {
        get { return remainingCharge;}
        set
        {
            // The old value is kept because the re-prompt branch fires only on the 0 to positive
            // step, e.g. 0 to 3, and not on 3 to 2.
            int previousState = remainingCharge;
            remainingCharge = value;
            // Reads back through the property, which now returns the value just stored.
            if (RemainingCharge == 0)
            {
                // Uses the static instance, so this throws if Awake has not run yet.
                instance.HexagonActionDone();
            }
            else if (previousState == 0 && RemainingCharge > 0)
            {
                // The player's action bar counts as open if any of its buttons is active; only
                // then does it need hiding before the prompt is shown again.
                bool areActionBarsActive = false;
                foreach (Button button in instance.courtroomUIController.ActionBarButtons)
                {
                    if (button.gameObject.activeSelf)
                    {
                        areActionBarsActive = true;
                        break;
                    }
                }
                if (areActionBarsActive)
                {
                    Debug.Log("HOP2:"+selectedStatIndex);
                    // The prompt is rebuilt inside the hide callback. The texts below mirror those
                    // in PlayerSelect and must be kept in step with them.
                    instance.courtroomUIController.HideActionBarButtons("player", () => 
                    {
                        // A prompt is shown only during the player's witness, opening or closing
                        // turn. Outside those turns, or for an index outside 0 to 11, nothing is
                        // shown.
                        if(instance.cController.turnHelper.PlayerWitness || instance.cController.turnHelper.PlayerOpening || instance.cController.turnHelper.PlayerClosing)
                        {
                            // Each prompt ends with the remaining charge as its last character,
                            // which UpdateCountText later overwrites in place.
                            if (selectedStatIndex == 0)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Network Disruption"), instance.cController.GetTranslated("Disconnect selected juries from the courtroom server for a decision instance.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 1)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Impressive Speech"), instance.cController.GetTranslated("Select jurors upon whom you want to boost positive impact of this argument.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 2)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Exploratory Speech"), instance.cController.GetTranslated("Select jurors who you think will agree on this argument by left clicking OR select jurors who you think will disagree on this argument by right-clicking.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 3)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Arrogant Speech"), instance.cController.GetTranslated("Select jurors upon whom you want to decrease negative impact of this argument.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 4)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Hack"), instance.cController.GetTranslated("Select 2 jurors, their morals will align with the morals of next argument absolutely.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 5)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Phishing"), instance.cController.GetTranslated("Select 2 jurors. Their morals about the moral load on your next argument will be revealed.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 6)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Shaming"), instance.cController.GetTranslated("Select 3 jurors. Targets won't use morals which would result in goodwill decrease but will use morals which will result in goodwill increase.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 7)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Foster Advocate"), instance.cController.GetTranslated("Select two jurors. These jurors will double goodwill gain in adjacent jurors in morals they agree and remove goodwill loss in morals they disagree. ") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 8)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Big Data Analytics"), instance.cController.GetTranslated("Select two jurors. These jurors will double goodwill gain in adjacent jurors in morals they agree and remove goodwill loss in morals they disagree. ") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 9)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Encourage Lobbying"), instance.cController.GetTranslated("Select 2 jurors. Their adjacents also gain half of the goodwill target generated, even if it's negative.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 10)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Hawk Eye"), instance.cController.GetTranslated("Select a juror. Guess their reaction to your next argument. Left click for favorable, right for unfavorable. If you already know all morals of the juror, +100% on morals which increase goodwill per known moral.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }
                            else if (selectedStatIndex == 11)
                            {
                                instance.courtroomUIController.DistortSpeech(instance.cController.GetTranslated("Polarization"), instance.cController.GetTranslated("Select 3 jurors. Targets will receive half of the opposite goodwill their adjacents produce.") + "\n " + instance.cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                            }

                        }
                    }, 0.1f);
                }
            }
        }
    }
    public bool skillsRevealed;
    /// <summary>
    /// Single live instance, set in Awake; if several exist, the last one to wake wins.
    /// </summary>
    public static HexagonUIController instance;

    private void Awake()
    {
        // Static code such as the RemainingCharge setter reaches the scene objects through this
        // reference.
        instance = this;
    }
    
    /// <summary>
    /// Clears the selection so the next PlayerSelect or Select starts fresh. The optional callback
    /// runs synchronously before the method returns.
    /// </summary>
    public void ResetHexagon(UnityAction onResetFinished = null)
    {
        Debug.Log("Reset hexagon çalıştı");
        isStatSelected = false;
        // -1 marks that no skill is chosen. HexagonActionDone's button reads this field when
        // clicked, so it must be valid again before that click.
        selectedStatIndex = -1;
        if(onResetFinished != null)
        {
            onResetFinished();
        }
    }

    /// <summary>
    /// Called once per speech. It ticks every cooling skill down by one and redraws its radial mask
    /// as the remaining fraction.
    /// </summary>
    public void DecreaseCooldowns()
    {
        for(int i = 0; i < CurrentCooldowns.Length; i++)
        {
            // Skills already at zero are skipped, so counts never drop below zero and ready skills
            // keep an empty mask.
            if(CurrentCooldowns[i] != 0)
            {
                CurrentCooldowns[i] -= 1;
                // Float division gives the fill fraction, e.g. full cooldown 3 and current 2 gives
                // a fill of 0.667; integer division would give 0.
                SkillCooldownMasks[i].fillAmount = (float)CurrentCooldowns[i] / (float)SkillCooldowns[i];
            }
        }  
    }
    
    /// <summary>
    /// Starts the skill's full cooldown, so its mask goes back to a fill of 1.
    /// </summary>
    public void ResetCooldown(int skillIndex)
    {
        CurrentCooldowns[skillIndex] = SkillCooldowns[skillIndex];
        SkillCooldownMasks[skillIndex].fillAmount = (float)CurrentCooldowns[skillIndex] / (float)SkillCooldowns[skillIndex];
    }

    /// <summary>
    /// Calls ResetClick on every juror colour controller, clearing their click state together.
    /// </summary>
    public void ResetClicks()
    {
        foreach (JuryColorController juryController in courtroomUIController.jurorTweenController.JuryColorControllers)
        {
            juryController.ResetClick();
        }
    }

    /// <summary>
    /// Tints each moral segment by the sign and size of the matching value on d: green steps for
    /// positive values, red steps for negative ones, neutral grey for zero or a null item.
    /// </summary>
    public void ColorHexagon(DialogueItemEntity d,float duration)
    {
        // HSV with zero saturation and 0.5 value is mid grey (0.5, 0.5, 0.5), the colour used for
        // a neutral moral.
        Color careColor = Color.HSVToRGB(0f, 0f, 0.5f);
        Color fairnessColor = Color.HSVToRGB(0f, 0f, 0.5f);
        Color authorityColor = Color.HSVToRGB(0f, 0f, 0.5f);
        Color loyaltyColor = Color.HSVToRGB(0f, 0f, 0.5f);
        Color sanctityColor = Color.HSVToRGB(0f, 0f, 0.5f);

        // A null item leaves all five segments grey, which fades the hexagon back to neutral.
        if (d != null)
        {
            if (d.CareHarm > 0)
            {
                // Each 0.5 of the value is one colour step. For example, 1.2 / 0.5 = 2.4 rounds to
                // index 2, and 0.75 / 0.5 = 1.5 rounds to the even index 2 under Mathf.RoundToInt.
                careColor = hexagonGreens[Mathf.RoundToInt(d.CareHarm / 0.5f)];
            }
            else if (d.CareHarm < 0)
            {
                // The value is negated so that the red index is positive, e.g. -0.74 gives 1.48
                // and rounds to hexagonReds[1].
                careColor = hexagonReds[Mathf.RoundToInt(-d.CareHarm / 0.5f)];
            }
            if (d.FairnessCheating > 0)
            {
                fairnessColor = hexagonGreens[Mathf.RoundToInt(d.FairnessCheating / 0.5f)];
            }
            else if (d.FairnessCheating < 0)
            {
                fairnessColor = hexagonReds[Mathf.RoundToInt(-d.FairnessCheating / 0.5f)];
            }
            if (d.AuthoritySubversion > 0)
            {
                authorityColor = hexagonGreens[Mathf.RoundToInt(d.AuthoritySubversion / 0.5f)];
            }
            else if (d.AuthoritySubversion < 0)
            {
                authorityColor = hexagonReds[Mathf.RoundToInt(-d.AuthoritySubversion / 0.5f)];
            }
            if (d.LoyaltyBetrayal > 0)
            {
                loyaltyColor = hexagonGreens[Mathf.RoundToInt(d.LoyaltyBetrayal / 0.5f)];
            }
            else if (d.LoyaltyBetrayal < 0)
            {
                loyaltyColor = hexagonReds[Mathf.RoundToInt(-d.LoyaltyBetrayal / 0.5f)];
            }
            if (d.SanctityDegredation > 0)
            {
                sanctityColor = hexagonGreens[Mathf.RoundToInt(d.SanctityDegredation / 0.5f)];
            }
            else if (d.SanctityDegredation < 0)
            {
                sanctityColor = hexagonReds[Mathf.RoundToInt(-d.SanctityDegredation / 0.5f)];
            }
        }
        

        Pixelplacement.Tween.Color(careHexagon, careColor, duration, 0, Tween.EaseLinear);
        Pixelplacement.Tween.Color(fairnessHexagon, fairnessColor, duration, 0, Tween.EaseLinear);
        // Authority is drawn with two images, and both are tweened to the same colour.
        Pixelplacement.Tween.Color(authorityHexagon[0], authorityColor, duration, 0, Tween.EaseLinear);
        Pixelplacement.Tween.Color(authorityHexagon[1], authorityColor, duration, 0, Tween.EaseLinear);
        Pixelplacement.Tween.Color(loyaltyHexagon, loyaltyColor, duration, 0, Tween.EaseLinear);
        Pixelplacement.Tween.Color(sanctityHexagon, sanctityColor, duration, 0, Tween.EaseLinear);

    }
    /// <summary>
    /// Starts locked, so hover effects do nothing until RevealSkills unlocks the ring; HideSkills
    /// locks it again.
    /// </summary>
    public static bool isLocked = true;

    /// <summary>
    /// Starts the player's chosen skill. It sets the charge count, which is the number of jurors to
    /// pick, shows the skill's prompt, greys its slot and hides the ring.
    /// </summary>
    public void PlayerSelect(int selectedIndex)
    {
        // Tooltips are turned off and closed so that none stays over the prompt; RevealSkills
        // turns them back on.
        TooltipTriggerSYVEZA.isTriggable = false;
        TooltipSystemSYVEZA.Hide();
        selectedStatIndex = selectedIndex;

        // Character stats are loaded fresh from local storage on each call.
        CharacterSheet c = new CharacterSheet();
        c.FillFromLocal();

        // Nothing except the tooltip and index changes above happens once a stat is already
        // selected.
        if (!isStatSelected)
        {
            if (selectedIndex == 0)
            {
                // Skills 0 to 3 scale with a floored stat: 0 to 2 gives 1 charge, and each further
                // two points add one, e.g. Intelligence 5.7 floors to 5 and gives 3. Above 10 no
                // branch matches, and the charge keeps its previous value.
                if (Mathf.FloorToInt(c.Intelligence) <= 2)
                {
                    RemainingCharge = 1;
                }
                else if (Mathf.FloorToInt(c.Intelligence) <= 4)
                {
                    RemainingCharge = 2;
                }
                else if (Mathf.FloorToInt(c.Intelligence) <= 6)
                {
                    RemainingCharge = 3;
                }
                else if (Mathf.FloorToInt(c.Intelligence) <= 8)
                {
                    RemainingCharge = 4;
                }
                else if (Mathf.FloorToInt(c.Intelligence) <= 10)
                {
                    RemainingCharge = 5;
                }
                // The prompt is also shown here directly; the setter's re-prompt only runs if the
                // action bar was open.
                courtroomUIController.DistortSpeech(cController.GetTranslated("Network Disruption"), cController.GetTranslated("Disconnect selected juries from the courtroom server for a decision instance.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                
            }
            else if (selectedIndex == 1)
            {
                if (Mathf.FloorToInt(c.Charisma) <= 2)
                {
                    RemainingCharge = 1;
                }
                else if (Mathf.FloorToInt(c.Charisma) <= 4)
                {
                    RemainingCharge = 2;
                }
                else if (Mathf.FloorToInt(c.Charisma) <= 6)
                {
                    RemainingCharge = 3;
                }
                else if (Mathf.FloorToInt(c.Charisma) <= 8)
                {
                    RemainingCharge = 4;
                }
                else if (Mathf.FloorToInt(c.Charisma) <= 10)
                {
                    RemainingCharge = 5;
                }
                courtroomUIController.DistortSpeech(cController.GetTranslated("Impressive Speech"), cController.GetTranslated("Select jurors upon whom you want to boost positive impact of this argument.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 2)
            {
                if (Mathf.FloorToInt(c.Perception) <= 2)
                {
                    RemainingCharge = 1;
                }
                else if (Mathf.FloorToInt(c.Perception) <= 4)
                {
                    RemainingCharge = 2;
                }
                else if (Mathf.FloorToInt(c.Perception) <= 6)
                {
                    RemainingCharge = 3;
                }
                else if (Mathf.FloorToInt(c.Perception) <= 8)
                {
                    RemainingCharge = 4;
                }
                else if (Mathf.FloorToInt(c.Perception) <= 10)
                {
                    RemainingCharge = 5;
                }
                courtroomUIController.DistortSpeech(cController.GetTranslated("Exploratory Speech"), cController.GetTranslated("Select jurors who you think will agree on this argument by left clicking OR select jurors who you think will disagree on this argument by right-clicking.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 3)
            {
                if (Mathf.FloorToInt(c.Vigor) <= 2)
                {
                    RemainingCharge = 1;
                }
                else if (Mathf.FloorToInt(c.Vigor) <= 4)
                {
                    RemainingCharge = 2;
                }
                else if (Mathf.FloorToInt(c.Vigor) <= 6)
                {
                    RemainingCharge = 3;
                }
                else if (Mathf.FloorToInt(c.Vigor) <= 8)
                {
                    RemainingCharge = 4;
                }
                else if (Mathf.FloorToInt(c.Vigor) <= 10)
                {
                    RemainingCharge = 5;
                }
                courtroomUIController.DistortSpeech(cController.GetTranslated("Arrogant Speech"), cController.GetTranslated("Select jurors upon whom you want to decrease negative impact of this argument.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 4)
            {
                // Skills 4 to 11 use a fixed charge count that does not depend on stats.
                RemainingCharge = 2;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Hack"), cController.GetTranslated("Select 2 jurors, their morals will align with the morals of next argument absolutely.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
                
            }
            else if (selectedIndex == 5)
            {
                RemainingCharge = 2;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Phishing"), cController.GetTranslated("Select 2 jurors. Their morals about the moral load on your next argument will be revealed.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 6)
            {
                RemainingCharge = 3;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Shaming"), cController.GetTranslated("Select 3 jurors. Targets won't use morals which would result in goodwill decrease but will use morals which will result in goodwill increase.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 7)
            {
                RemainingCharge = 2;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Foster Advocate"), cController.GetTranslated("Select two jurors. These jurors will double goodwill gain in adjacent jurors in morals they agree and remove goodwill loss in morals they disagree. ") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 8)
            {
                RemainingCharge = 3;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Big Data Analytics"), cController.GetTranslated("Select two jurors. These jurors will double goodwill gain in adjacent jurors in morals they agree and remove goodwill loss in morals they disagree. ") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 9)
            {
                RemainingCharge = 2;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Encourage Lobbying"), cController.GetTranslated("Select 2 jurors. Their adjacents also gain half of the goodwill target generated, even if it's negative.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 10)
            {
                RemainingCharge = 1;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Hawk Eye"), cController.GetTranslated("Select a juror. Guess their reaction to your next argument. Left click for favorable, right for unfavorable. If you already know all morals of the juror, +100% on morals which increase goodwill per known moral.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            else if (selectedIndex == 11)
            {
                RemainingCharge = 3;
                courtroomUIController.DistortSpeech(cController.GetTranslated("Polarization"), cController.GetTranslated("Select 3 jurors. Targets will receive half of the opposite goodwill their adjacents produce.") + "\n " + cController.GetTranslated("Remaining Charge:") + remainingCharge.ToString(), true);
            }
            // Greys the chosen slot before the ring fades out; MouseExitEffect uses the same
            // sprite.
            SelectablesContent[selectedIndex].sprite = GreyedStats[selectedIndex];
            HideSkills();
        }

    }

    /// <summary>
    /// Updates the charge digit in the current prompt without rebuilding it, because the prompt
    /// ends with the charge number.
    /// </summary>
    public static void UpdateCountText()
    {
        // An empty text is skipped; otherwise the last-character write would go out of range.
        if (CourtroomUIController.instance.SpeakingText.text.Length > 0)
        {
            char[] chars = CourtroomUIController.instance.SpeakingText.text.ToCharArray();
            // Only the first character of the count is written, e.g. "...Remaining Charge:3"
            // becomes "...:2". This only fits single-digit, non-negative charges.
            chars[chars.Length - 1] = (RemainingCharge.ToString().ToCharArray())[0];
            CourtroomUIController.instance.SpeakingText.text = new string(chars);
        }
    }

    /// <summary>
    /// Runs when the charges are used up, through the RemainingCharge setter. During the player's
    /// speaking turns it closes the prompt and makes sure a "Make Speech" button is on the action
    /// bar.
    /// </summary>
    public void HexagonActionDone()
    {
        if(cController.turnHelper.PlayerClosing || cController.turnHelper.PlayerOpening ||  cController.turnHelper.PlayerWitness)
        {
            bool isAnyActionMade = false;
            foreach (Button button in courtroomUIController.ActionBarButtons)
            {
                // A button is matched by its first Text child (inactive ones included) against the
                // translated label, so a repeated call adds no second "Make Speech".
                if ( button.GetComponentsInChildren<Text>(true)[0].text == cController.GetTranslated("Make Speech"))
                {
                    isAnyActionMade = true;
                    break;
                }
            }
            // The prompt is cancelled whether or not a button already exists.
            courtroomUIController.CancelDistortSpeech();
            if (isAnyActionMade == false)
            {
                courtroomUIController.AddActionBarButton(cController.GetTranslated("Make Speech"), () =>
                {
                    // The speech commits the skill, so the notepad is locked before any state is
                    // reset.
                    cController.notepadUIController.LockState(true);
                    // All cooldowns tick before the used skill is reset; in the other order the
                    // used skill would start one turn short of its full cooldown.
                    DecreaseCooldowns();
                    // Reads the static selectedStatIndex at click time, not when the button was
                    // added. The field must still hold a skill index from 0 to 11 here, or the
                    // array access throws.
                    ResetCooldown(selectedStatIndex);
                    UIHelper.DestroyChildsOf(courtroomArgumentsUIController.ArgumentParent);
                    courtroomUIController.SendButtonAction();
                    courtroomUIController.HideActionBarButtons("player", courtroomUIController.ClearActionBar, 0.25f);
                    courtroomArgumentsUIController.VariationButtonsInteractable(false, false, false, false, false);
                    // Cleared only after ResetCooldown has used it.
                    selectedStatIndex = -1;

                    // Probability and goodwill-range readouts go back to their zero display for
                    // the next argument.
                    courtroomUIController.JuryAgreeProbability.text = "%0";
                    courtroomUIController.JuryConvertProbability.text = "%0";

                    courtroomUIController.JuryGWRange.text = "[-0.0,+0.0]";
                    courtroomUIController.Minus3Prob.text = "%0";
                    courtroomUIController.Minus2Prob.text = "%0";
                    courtroomUIController.Minus1Prob.text = "%0";
                    courtroomUIController.ZeroProb.text = "%0";
                    courtroomUIController.OneProb.text = "%0";
                    courtroomUIController.TwoProb.text = "%0";
                    courtroomUIController.ThreeProb.text = "%0";
                    cController.isWitnessSpeechInterrupted = false;
                });
            }
            // Reveals the bar in every case, so an existing "Make Speech" button shows again too.
            courtroomUIController.RevealActionBarButtons("player");
        }
    }
    
    /// <summary>
    /// Marks a skill as chosen without setting charges or showing a prompt. PlaintiffDecisionEffect
    /// uses it for the opponent's pick.
    /// </summary>
    public void Select(int selectedIndex, UnityAction OnSelectEnd = null) {
        if (!isStatSelected)
        {
            isStatSelected = true;
        }
        // Greys the slot and hides the ring as PlayerSelect does, so both paths leave the ring in
        // the same state.
        SelectablesContent[selectedIndex].sprite = GreyedStats[selectedIndex];
        HideSkills();

        if (OnSelectEnd != null)
        {
            OnSelectEnd();
        }
    }

    /// <summary>
    /// Plays a fake hover sequence for the opponent. It shows one or two random hovers among slots
    /// 0 to 3, then hovers and selects selectedIndex, and calls onDecisionEnd 3 seconds after the
    /// select.
    /// </summary>
    public void PlaintiffDecisionEffect(int selectedIndex, UnityAction onDecisionEnd)
    {
        Debug.Log("PLAINTIFF DECISION SIMULATION --- EFFECT TIME");
        // The integer Random.Range excludes its upper bound, so 1 to 3 hovers in total, the last
        // always on selectedIndex.
        int numberofRandomSelect = Random.Range(1, 4);
        float[] randomSelectionDurations = new float[numberofRandomSelect];
        for(int i = 0; i < numberofRandomSelect; i ++)
        {
            // Each hover lasts 0.25 to 0.75 seconds, drawn up front so the cumulative schedule can
            // be computed in one pass.
            randomSelectionDurations[i] = Random.Range(0.25f, 0.75f);
        }
        float totalWaitDuration = 0;
        for(int j = 0; j < numberofRandomSelect; j ++)
        {
            // Declared inside the loop, so each scheduled lambda captures its own index instead of
            // the final one.
            int randomSelected = 0;
            if(j + 1 == numberofRandomSelect)
            {
                randomSelected = selectedIndex;
            }
            else
            {
                // Decoy hovers use slots 0 to 3 only, as the upper bound is excluded.
                randomSelected = Random.Range(0, 4);
            }
            Debug.Log("PLAINTIFF DECISION SIMULATION --- RANDOM SELECTED INDEX: " + randomSelected);
            Debug.Log("PLAINTIFF DECISION SIMULATION --- WAIT " + totalWaitDuration + " THEN MOUSE OVER");
            // Hover j starts at the sum of the earlier durations and exits at that sum plus its
            // own duration. For example, with durations 0.5 and 0.3, the decoy spans 0 to 0.5, the
            // real pick spans 0.5 to 0.8, and onDecisionEnd runs at 3.8.
            Wait(totalWaitDuration, () => MouseOverEffect(randomSelected));
            totalWaitDuration += randomSelectionDurations[j];
            if (j + 1 == numberofRandomSelect)
            {
                Debug.Log("PLAINTIFF DECISION SIMULATION --- WAIT " + totalWaitDuration + " THEN MOUSE EXIT AND SELECT");
                // The final exit is followed at once by Select, which locks the ring again through
                // HideSkills.
                Wait(totalWaitDuration, () => { MouseExitEffect(randomSelected); Select(randomSelected); Wait(3f, () => onDecisionEnd()); });
            }
            else
            {
                Debug.Log("PLAINTIFF DECISION SIMULATION --- WAIT " + totalWaitDuration + " THEN MOUSE EXIT");
                Wait(totalWaitDuration, () => MouseExitEffect(randomSelected));
            }
        }


    }

    /// <summary>
    /// One running fade tween per slot, kept so a new reveal or hide can stop the previous one
    /// before starting.
    /// </summary>
    public TweenBase[] SkillTweens = new TweenBase[12];

    /// <summary>
    /// Unlocks the ring and fades in slots 0 to 3 always, plus slots 4 to 11 when the player's
    /// stats meet their thresholds or showAllSkills is set. Slots that fail a threshold are
    /// deactivated.
    /// </summary>
    public void RevealSkills()
    {
        // Tooltips and hover effects are turned on before the revealed check, so calling this
        // again still unlocks input.
        TooltipTriggerSYVEZA.isTriggable = true;
        isLocked = false;
        // The fade runs only once until HideSkills clears skillsRevealed.
        if (!skillsRevealed)
        {
            CharacterSheet c = new CharacterSheet();
            c.FillFromLocal();
            RevealSkill(0, Selectables[0].rectTransform);
            RevealSkill(1, Selectables[1].rectTransform);
            RevealSkill(2, Selectables[2].rectTransform);
            RevealSkill(3, Selectables[3].rectTransform);
            if (!showAllSkills)
            {
                // Thresholds compare the raw stat and not a floored one: 6 or more unlocks the
                // first extra skill of a stat, and 7 or more the second. For example, Intelligence
                // 6.5 shows slot 4 but not slot 8.
                if (c.Intelligence >= 6)
                {
                    RevealSkill(4, Selectables[4].rectTransform);
                }
                else
                {
                    Selectables[4].gameObject.SetActive(false);
                }
                if (c.Perception >= 6)
                {
                    RevealSkill(5, Selectables[5].rectTransform);
                }
                else
                {
                    Selectables[5].gameObject.SetActive(false);
                }
                if (c.Vigor >= 6)
                {
                    RevealSkill(6, Selectables[6].rectTransform);
                }
                else
                {
                    Selectables[6].gameObject.SetActive(false);
                }
                if (c.Charisma >= 6)
                {
                    RevealSkill(7, Selectables[7].rectTransform);
                }
                else
                {
                    Selectables[7].gameObject.SetActive(false);
                }
                if (c.Intelligence >= 7)
                {
                    RevealSkill(8, Selectables[8].rectTransform);
                }
                else
                {
                    Selectables[8].gameObject.SetActive(false);
                }
                if (c.Charisma >= 7)
                {
                    RevealSkill(9, Selectables[9].rectTransform);
                }
                else
                {
                    Selectables[9].gameObject.SetActive(false);
                }
                if (c.Perception >= 7)
                {
                    RevealSkill(10, Selectables[10].rectTransform);
                }
                else
                {
                    Selectables[10].gameObject.SetActive(false);
                }
                if (c.Vigor >= 7)
                {
                    RevealSkill(11, Selectables[11].rectTransform);
                }
                else
                {
                    Selectables[11].gameObject.SetActive(false);
                }
            }
            else
            {
                // With showAllSkills set, every slot is faded in regardless of stats.
                RevealSkill(4, Selectables[4].rectTransform);
                RevealSkill(5, Selectables[5].rectTransform);
                RevealSkill(6, Selectables[6].rectTransform);
                RevealSkill(7, Selectables[7].rectTransform);
                RevealSkill(8, Selectables[8].rectTransform);
                RevealSkill(9, Selectables[9].rectTransform);
                RevealSkill(10, Selectables[10].rectTransform);
                RevealSkill(11, Selectables[11].rectTransform);
            }
            skillsRevealed = true;
        }
    }
    /// <summary>
    /// Locks hover input and fades out all twelve slots, including ones RevealSkills had
    /// deactivated.
    /// </summary>
    public void HideSkills()
    {
        isLocked = true;
        // Only runs when the ring is shown, so repeated calls start no new fades.
        if (skillsRevealed)
        {
            
            HideSkill(0, Selectables[0].rectTransform);
            HideSkill(1, Selectables[1].rectTransform);
            HideSkill(2, Selectables[2].rectTransform);
            HideSkill(3, Selectables[3].rectTransform);
            HideSkill(4, Selectables[4].rectTransform);
            HideSkill(5, Selectables[5].rectTransform);
            HideSkill(6, Selectables[6].rectTransform);
            HideSkill(7, Selectables[7].rectTransform);
            HideSkill(8, Selectables[8].rectTransform);
            HideSkill(9, Selectables[9].rectTransform);
            HideSkill(10, Selectables[10].rectTransform);
            HideSkill(11, Selectables[11].rectTransform);
            skillsRevealed = false;
        }
        
    }
    /// <summary>
    /// Fades a slot's root image and its inner icon to full opacity over 0.2 seconds. Its first
    /// child, the counter used by the hover effects, is turned on only after the fade ends.
    /// </summary>
    public void RevealSkill(int skillIndex, RectTransform skillRoot)
    {
        // Stopping the slot's running tween keeps a reveal and a hide from fighting over the same
        // alpha.
        if (SkillTweens[skillIndex] != null)
        {
            SkillTweens[skillIndex].Stop();
        }

        Image img = skillRoot.GetComponent<Image>();
        // Expects each slot's second child to hold its icon as its own second child; another
        // hierarchy breaks this lookup.
        Image img2 = skillRoot.transform.GetChild(1).GetChild(1).GetComponent<Image>();
        // The root is activated first so the fade is visible, since HideSkill may have turned it
        // off.
        skillRoot.gameObject.SetActive(true);

        // Fades from the current alpha, so a reveal that interrupts a hide continues from where
        // the hide stopped. The RGB channels are set to white on every step.
        SkillTweens[skillIndex] = Tween.Value(img.color.a, 1f, (float x) =>
        {
            img.color = new Color(1f, 1f, 1f, x);
            img2.color = new Color(1f, 1f, 1f, x);
        }, 0.2f, 0, Tween.EaseOut, Tween.LoopType.None, null, ()=> 
        {
            skillRoot.transform.GetChild(0).gameObject.SetActive(true);
            
        }, true);
    }

    /// <summary>
    /// Reverse of RevealSkill: it turns off the counter child at once, fades both images to
    /// transparent over 0.2 seconds, then deactivates the root.
    /// </summary>
    public void HideSkill(int skillIndex, RectTransform skillRoot)
    {
        if (SkillTweens[skillIndex] != null)
        {
            SkillTweens[skillIndex].Stop();
        }

        Image img = skillRoot.GetComponent<Image>();
        Image img2 = skillRoot.transform.GetChild(1).GetChild(1).GetComponent<Image>();
        // The counter is hidden at the start, not after the fade, so no particles show on a fading
        // slot.
        skillRoot.transform.GetChild(0).gameObject.SetActive(false);        


        SkillTweens[skillIndex] = Tween.Value(img.color.a, 0f, (float x) =>
        {
            img.color = new Color(1f, 1f, 1f, x);
            img2.color = new Color(1f, 1f, 1f, x);
        }, 0.2f, 0, Tween.EaseOut, Tween.LoopType.None, null, () => 
        {
            // Deactivation waits for the fade to complete; an interrupting RevealSkill stops this
            // tween before it gets here.
            skillRoot.gameObject.SetActive(false);            
        }, true);
    }


    //INPUT
    public void MouseOverEffect(int selectedIndex)
    {
        // Hover highlight for a slot. It does nothing while locked. Otherwise it swaps in the
        // coloured icon, fades the slot image to alpha 0.1, and plays the counter's particles in a
        // colour that reflects the skill's cooldown.
        Debug.Log("MOUSE OVER " + selectedIndex);
        if (!isLocked)
        {
            SelectablesContent[selectedIndex].sprite = ColoredStats[selectedIndex];
            Tween.Color(Selectables[selectedIndex], new Color(1f, 1f, 1f, 0.1f), 0.15f, 0, Tween.EaseLinear);
            Transform skillCounter = Selectables[selectedIndex].transform.GetChild(0);
            ParticleSystem particle = skillCounter.GetComponent<ParticleSystem>();
            ParticleSystem.MainModule particleMain = particle.main;
            // One particle start colour is used when the skill's cooldown is zero and another
            // while it is still cooling down.
            if (CurrentCooldowns[selectedIndex] == 0)
            {
                particleMain.startColor = new ParticleSystem.MinMaxGradient(new Color(0.833002f, 0.8679245f, 0f, 1f));
            }
            else
            {
                particleMain.startColor = new ParticleSystem.MinMaxGradient(new Color(0.8666667f, 0.04746511f, 0f, 1f));
            }
            // Clearing first restarts the burst from empty instead of adding to particles left
            // from an earlier hover.
            particle.Clear();
            particle.Play();
            skillCounter.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Undoes MouseOverEffect while unlocked: greyed icon, slot alpha back to 1, counter hidden.
    /// While locked, the slot keeps whatever state it had.
    /// </summary>
    public void MouseExitEffect(int selectedIndex)
    {
        Debug.Log("MOUSE EXIT " + selectedIndex);
        if (!isLocked)
        {
            SelectablesContent[selectedIndex].sprite = GreyedStats[selectedIndex];
            Transform skillCounter = Selectables[selectedIndex].transform.GetChild(0);

            Tween.Color(Selectables[selectedIndex], new Color(1f, 1f, 1f, 1f), 0.15f, 0, Tween.EaseLinear);
            skillCounter.gameObject.SetActive(false);
        }
    }
}
