/*
 * Drives the colors and blend rates of a gradient material by tweening its shader properties, and
 * reorders pairs of colors so that neighboring ends match. Every tween reads its start value from
 * the material, so a new call continues from whatever is currently shown. The tweens are kept in
 * two shared arrays, which lets each new call stop the previous ones first. Completion callbacks
 * of a call's tweens feed one shared counter, and the caller's action runs when that counter
 * reaches the number the call passes. An interruptable flag gates every TweenGradient overload;
 * the jury-result tween clears it until its rate tween ends. The color-sorting path first orders
 * rows greedily, then a coroutine moves single rows around a ring, one move per frame, until no
 * move helps, a move pattern repeats, or its step budget runs out.
 */
using System.Collections;
using System.Collections.Generic;
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ELVAVAN;

/// <summary>
/// Each instance writes to one material. Which shader properties it writes depends on currentType
/// and on which TweenGradient overload is called.
/// </summary>
public class GradientTweener : MonoBehaviourWait {
    /// <summary>
    /// Selects the overload that TweenGradientSingleColor calls. TweenTurnGradient only acts when
    /// this is DefaultGradient.
    /// </summary>
    public GradientType currentType;
    
    /// <summary>
    /// If this is left empty in the inspector, Awake takes the material of the Image on the same
    /// GameObject. Every setter below writes to this material.
    /// </summary>
    public Material gradientMat;
    /// <summary>
    /// Used only by Start when autoReset is on. ResetToDefault ignores it and uses its own 0.25.
    /// </summary>
    public float resetDuration = 0.25f;
    /// <summary>
    /// When true, Start fades the material to defaultGradientColor over resetDuration.
    /// </summary>
    public bool autoReset = true;
    /// <summary>
    /// Holds the running color tweens so they can be stopped. The eight-color overload fills all
    /// twelve slots, the six-color overload fills 0–2 and 4–6, and the four-color overload fills
    /// 0–3.
    /// </summary>
    TweenBase[] colorTweenBases;
    /// <summary>
    /// Holds the running rate tweens. The triangle layout fills four slots, the six-color overload
    /// three, and the two-color and jury paths use only slot 0.
    /// </summary>
    TweenBase[] rateTweenBases;

    /// <summary>
    /// While false, every TweenGradient overload returns at once. Because TweenGradientSingleColor
    /// and ResetGradient go through those overloads, they also have no visible effect.
    /// </summary>
    bool isInterruptable = true;
    /// <summary>
    /// Shared by every completion callback of every overload. Each TweenGradient overload sets it
    /// back to zero before starting its tweens.
    /// </summary>
    int totalFinishedCount;
    /// <summary>
    /// Lets the inspector picker show alpha and HDR values.
    /// </summary>
    [ColorUsage(true, true)]
    public Color defaultGradientColor;
    void Awake() {
        if (gradientMat == null) {
            gradientMat = GetComponent<Image>().material;
        }
        // The sizes match the largest layout: 12 color tweens and 4 rate tweens in the eight-color
        // triangle overload.
        colorTweenBases = new TweenBase[12];
        rateTweenBases = new TweenBase[4];
    }

    void Start() {
        // Start runs after Awake, so gradientMat and both arrays are set before this first tween.
        if (autoReset) {
            ResetGradient(defaultGradientColor,resetDuration);
        }
    }

    public void ResetToDefault() {
        ResetGradient(defaultGradientColor, 0.25f);
    }

    /// <summary>
    /// Stops every stored tween in both arrays, then fades all stops to one color through the
    /// overload chosen by currentType.
    /// </summary>
    public void ResetGradient(Color defaultColor, float duration = 0.25f) {
        if (colorTweenBases != null) {
            foreach (TweenBase colorTweenBase in colorTweenBases) {
                if (colorTweenBase != null) {
                    colorTweenBase.Stop();
                }
            }
        }

        if (rateTweenBases != null) {
            foreach (TweenBase rateTweenBase in rateTweenBases) {
                if (rateTweenBase != null) {
                    rateTweenBase.Stop();
                }
            }
        }

        // No onComplete is passed, so nothing runs when the fade ends. If isInterruptable is
        // false, the fade is skipped and the material keeps the values the stopped tweens last
        // wrote.
        TweenGradientSingleColor(defaultColor, duration, null);
    }

    public void UnInterruptable() {
        isInterruptable = false;
    }

    public void Interruptable() {
        isInterruptable = true;
    }

    /// <summary>
    /// Counts one finished tween and runs the action only when the count equals maxCount exactly,
    /// then resets the count. The default of 16 matches the eight-color overload, which has 12
    /// color tweens plus 4 rate tweens. Example: the 16th callback raises the count from 15 to 16,
    /// so the action runs and the count returns to 0.
    /// </summary>
    void IncreaseFinishedCount(UnityAction action, int maxCount = 16) {
        totalFinishedCount++;
        if (totalFinishedCount == maxCount) {
            if (action != null) {
                action();
            }

            totalFinishedCount = 0;
        }
    }
    /// <summary>
    /// Rotates the triangle layout a quarter turn per step, starting the next step from the
    /// previous step's completion. Example: OneTurnDuration 2 with turnCount 1 runs four 0.5 s
    /// steps, called with 1, 0.75, 0.5 and 0.25; the last one leaves 0, so the chain stops. A
    /// turnCount of 0.6 runs three steps (0.6, 0.35, 0.1).
    /// </summary>
    public void TweenTurnGradient(float OneTurnDuration, float turnCount) {
        if (currentType == GradientType.DefaultGradient) {
            Color upperTriangleMidColor1 = gradientMat.GetColor("_UpperTriangleMid1");
            Color bottomTriangleMidColor1 = gradientMat.GetColor("_BottomTriangleMid1");
            Color leftMidColor1 = gradientMat.GetColor("_LeftTriangleMid1");
            Color rightMidColor1 = gradientMat.GetColor("_RightTriangleMid1");
            Color upperTriangleLeft = gradientMat.GetColor("_UpperTriangleLeft");
            Color upperTriangleRight = gradientMat.GetColor("_UpperTriangleRight");
            Color bottomTriangleLeft = gradientMat.GetColor("_BottomTriangleLeft");
            Color bottomTriangleRight = gradientMat.GetColor("_BottomTriangleRight");
            Color rightTriangleTop = gradientMat.GetColor("_RightTriangleTop");
            Color rightTriangleBottom = gradientMat.GetColor("_RightTriangleBottom");
            Color leftTriangleTop = gradientMat.GetColor("_LeftTriangleTop");
            Color leftTriangleBottom = gradientMat.GetColor("_LeftTriangleBottom");
            float topMidRate = gradientMat.GetFloat("_TopMidRate");
            float leftMidRate = gradientMat.GetFloat("_LeftMidRate");
            float rightMidRate = gradientMat.GetFloat("_RightMidRate");
            float bottomMidRate = gradientMat.GetFloat("_BottomMidRate");
                // The arguments are shifted one edge over. The upper edge takes the current left
                // edge (bottom then top), the right edge takes the upper edge, the bottom takes
                // the right edge, and the left takes the bottom. Each mid rate moves with its
                // edge, so topRate gets the left rate, rightRate gets the top rate, and so on.
                TweenGradient(leftTriangleBottom, leftTriangleTop, rightTriangleBottom, rightTriangleTop,
                    upperTriangleLeft, upperTriangleRight, bottomTriangleLeft, bottomTriangleRight,
                    OneTurnDuration/4f, () => {
                        // The next quarter starts only when all 16 tweens of this step report
                        // finishing. If the flag is false, this step is skipped and the chain ends
                        // there.
                        if (turnCount - 0.25f > 0) {
                            TweenTurnGradient(OneTurnDuration, turnCount - 0.25f);
                        }
                    }, leftMidRate,topMidRate,rightMidRate,bottomMidRate);
        }
    }
    /// <summary>
    /// When isInstant is true, the method does nothing at all, and onComplete never fires.
    /// </summary>
    public void TweenGradientSingleColor(Color single,float duration,UnityAction onComplete = null,bool isInstant = false) {

        if (!isInstant) {
            // All eight edge colors are equal, so each mid target, which is a Lerp between equal
            // ends, also comes out as single. The 0.5 rates put every mid stop halfway along its
            // edge.
            if (currentType == GradientType.DefaultGradient) {
                TweenGradient(single,
                    single,
                    single,
                    single,
                    single, 
                    single,
                    single,
                    single,
                    duration
                    ,onComplete,
                    0.5f,
                    0.5f,
                    0.5f,
                    0.5f);
            }
            else if (currentType == GradientType.TwoColoredTwoMidGradient) {
                // midRate is not passed, so its -1 default leaves _MidRate where it is and only
                // the four colors fade.
                TweenGradient(single,
                    single,
                    single,
                    single,
                    duration
                    ,onComplete);
            }else if (currentType == GradientType.TwoColoredTwoMidGradient2) {
                // The rates 0.25, 0.5 and 0.75 spread the three mid stops evenly across the
                // gradient.
                TweenGradient(single,
                    single,
                    single,
                    single,
                    single,
                    single,
                    duration
                    ,onComplete,
                    0.25f,
                    0.5f,
                    0.75f);
            }
            
        }
    }
    /// <summary>
    /// Tweens eight edge colors, four mid colors and four mid rates of the triangle layout, all
    /// linear over the same duration. Each mid target is its edge's two ends lerped by that edge's
    /// rate. Example: red and blue at a topRate of 0.5 give an upper mid of (0.5, 0, 0.5).
    /// onCompleteAction runs once all 16 tweens have reported finishing.
    /// </summary>
    public void TweenGradient(Color upperTriangleLeft, Color upperTriangleRight, Color bottomTriangleLeft,
        Color bottomTriangleRight, Color rightTriangleTop, Color rightTriangleBottom, Color leftTriangleTop,
        Color leftTriangleBottom, float duration, UnityAction onCompleteAction = null, float topRate = 0.5f,
        float rightRate = 0.5f, float bottomRate = 0.5f, float leftRate = 0.5f) {
        if (isInterruptable) {
            // Resetting here lets the 16 callbacks of this call count from zero.
            totalFinishedCount = 0;
            // The local names don't follow the properties read; for example,
            // upperTriangleMidColor2 holds _UpperTriangleLeft. Each Tween.Value below pairs the
            // start value read here with the setter for the same property.
            Color upperTriangleMidColor1 = gradientMat.GetColor("_UpperTriangleMid1");
            Color bottomTriangleMidColor1 = gradientMat.GetColor("_BottomTriangleMid1");
            Color leftMidColor1 = gradientMat.GetColor("_LeftTriangleMid1");
            Color rightMidColor1 = gradientMat.GetColor("_RightTriangleMid1");
            Color upperTriangleMidColor2 = gradientMat.GetColor("_UpperTriangleLeft");

            Color upperTriangleMidColorTarget1 = Color.Lerp(upperTriangleLeft, upperTriangleRight, topRate);

            Color upperTriangleMidColorCurrent = gradientMat.GetColor("_UpperTriangleRight");
            Color upperTriangleMidColor3 = gradientMat.GetColor("_BottomTriangleLeft");


            Color bottomTriangleMidColorTarget1 =
                Color.Lerp(bottomTriangleLeft, bottomTriangleRight, bottomRate);

            Color bottomTriangleMidColorCurrent = gradientMat.GetColor("_BottomTriangleRight");
            Color upperTriangleMidColor4 = gradientMat.GetColor("_RightTriangleTop");

            // Right and left mid targets run from top to bottom, by rightRate and leftRate.
            Color rightTriangleTopTarget = Color.Lerp(rightTriangleTop, rightTriangleBottom, rightRate);

            Color rightTriangleBottomCurrent = gradientMat.GetColor("_RightTriangleBottom");
            Color upperTriangleMidColor5 = gradientMat.GetColor("_LeftTriangleTop");

            Color leftTriangleTopTarget = Color.Lerp(leftTriangleTop, leftTriangleBottom, leftRate);

            Color leftTriangleBottomCurrent = gradientMat.GetColor("_LeftTriangleBottom");
        
            // The slots are overwritten below. A tween that is not stopped here would have no
            // stored reference left to stop it later.
            if (colorTweenBases != null) {
                foreach (TweenBase colorTweenBase in colorTweenBases) {
                    if (colorTweenBase != null) {
                        colorTweenBase.Stop();
                    }
                }
            }
            colorTweenBases[0] = Tween.Value(upperTriangleMidColor2, upperTriangleLeft
                , MatUpperLeft, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[1] = Tween.Value(upperTriangleMidColorCurrent, upperTriangleRight
                , MatUpperRight, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[2] = Tween.Value(upperTriangleMidColor3, bottomTriangleLeft
                , MatBottomLeft, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            
            colorTweenBases[3] = Tween.Value(bottomTriangleMidColorCurrent, bottomTriangleRight
                , MatBottomRight, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[4] = Tween.Value(upperTriangleMidColor4, rightTriangleTop
                , MatRightTop, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            
            colorTweenBases[5] = Tween.Value(rightTriangleBottomCurrent, rightTriangleBottom
                , MatRightBottom, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[6] = Tween.Value(upperTriangleMidColor5, leftTriangleTop
                , MatLeftTop, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[7] = Tween.Value(leftTriangleBottomCurrent, leftTriangleBottom
                , MatLeftBottom, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            // The mid setters write both the Mid1 and Mid2 properties, so each pair always shows
            // the same color.
            colorTweenBases[8] = Tween.Value(upperTriangleMidColor1, upperTriangleMidColorTarget1
                , MatUpperMid, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[9] = Tween.Value(rightMidColor1, rightTriangleTopTarget
                , MatRightMid, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[10] = Tween.Value(leftMidColor1, leftTriangleTopTarget
                , MatLeftMid, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            colorTweenBases[11] = Tween.Value(bottomTriangleMidColor1, bottomTriangleMidColorTarget1
                , MatBottomMid, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });

            // Rate start values are read from the material just like the colors, so a rate tween
            // continues from the rate currently shown.
            float startTopMidRate = gradientMat.GetFloat("_TopMidRate");
            float startLeftMidRate = gradientMat.GetFloat("_LeftMidRate");
            float startRightMidRate = gradientMat.GetFloat("_RightMidRate");
            float startBottomMidRate = gradientMat.GetFloat("_BottomMidRate");
            if (rateTweenBases != null) {
                foreach (TweenBase rateTweenBase in rateTweenBases) {
                    if (rateTweenBase != null) {
                        rateTweenBase.Stop();
                    }
                }
            }
            rateTweenBases[0] = Tween.Value(startTopMidRate, topRate
                , SetTopRate, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            rateTweenBases[1] = Tween.Value(startLeftMidRate, leftRate
                , SetLeftRate, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            rateTweenBases[2] = Tween.Value(startRightMidRate, rightRate
                , SetRightRate, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
            rateTweenBases[3] = Tween.Value(startBottomMidRate, bottomRate
                , SetBottomRate, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction);
                });
        }
    }
    /// <summary>
    /// Six-stop overload that tweens six colors and three mid rates. Rates of exactly 0 or exactly
    /// 1 are replaced by nearby values that keep the stops in order.
    /// </summary>
    public void TweenGradient(Color left,Color leftMid1,Color leftMid2,Color rightMid2,Color rightMid1,Color right,float duration,UnityAction onCompleteAction = null,float midRate1 = 0.25f,float midRate2 = 0.5f,float midRate3 = 0.75f) {
        if (isInterruptable) {
            
            // Example: rates (0, 0, 0) become (0.001, 0.0011, 0.0012), and rates (1, 1, 1) become
            // (0.9, 0.98, 0.99). A rate such as 0.5 passes through unchanged.
            if (midRate1 == 0f) {
                midRate1 = 0.001f;
            }

            if (midRate2 == 0f) {
                midRate2 = 0.0011f;
            }

            if (midRate3 == 0f) {
                midRate3 = 0.0012f;
            }
            if (midRate3 == 1f) {
                midRate3 = 0.99f;
            }
            if (midRate2 == 1f) {
                midRate2 = 0.98f;
            }
            if (midRate1 == 1f) {
                midRate1 = 0.9f;
            }
            totalFinishedCount = 0;
            Color leftMidColor1 = gradientMat.GetColor("_ColorLeft");
            Color leftMidColor2 = gradientMat.GetColor("_ColorLeftMid");
            Color leftMidColor3 = gradientMat.GetColor("_ColorLeftMid2");
            Color rightMidColor1 = gradientMat.GetColor("_ColorRightMid");
            Color rightMidColor2 = gradientMat.GetColor("_ColorRightMid2");
            Color rightMidColor3 = gradientMat.GetColor("_ColorRight");
            
            
            // Stops all twelve stored color tweens, including any started by the triangle
            // overload.
            if (colorTweenBases != null) {
                foreach (TweenBase colorTweenBase in colorTweenBases) {
                    if (colorTweenBase != null) {
                        colorTweenBase.Stop();
                    }
                }
            }
            // Allocates an array only if nothing, Awake included, has allocated it yet.
            if (colorTweenBases == null) {
                colorTweenBases = new TweenBase[12];
            }

            if (rateTweenBases == null) {
                rateTweenBases = new TweenBase[4];
            }
            // Slot 3 is not filled here. The color callbacks pass 8 as maxCount, while the rate
            // callbacks further down pass 9. Because the counter is shared, the action runs on
            // whichever callback raises it to its own value.
            colorTweenBases[0] = Tween.Value(leftMidColor1, left
                , MatLeft, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,8);
                });
            colorTweenBases[1] = Tween.Value(leftMidColor2, leftMid1
                , MatLeftMidSingle, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,8);
                });
            colorTweenBases[2] = Tween.Value(leftMidColor3, leftMid2
                , MatLeftMid2Single, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,8);
                });
            colorTweenBases[4] = Tween.Value(rightMidColor1, rightMid1
                , MatRightMidSingle, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction,8);
                });
            
            colorTweenBases[5] = Tween.Value(rightMidColor2, rightMid2
                , MatRightMid2Single, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction,8);
                });
            colorTweenBases[6] = Tween.Value(rightMidColor3, right
                , MatRight, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction,8);
                });
            float startMidRate1 = gradientMat.GetFloat("_MidRate1");
            float startMidRate2 = gradientMat.GetFloat("_MidRate2");
            float startMidRate3 = gradientMat.GetFloat("_MidRate3");
            if (rateTweenBases != null) {
                foreach (TweenBase rateTweenBase in rateTweenBases) {
                    if (rateTweenBase != null) {
                        rateTweenBase.Stop();
                    }
                }
            }
            // The three rate tweens report to the same counter as the six color tweens, but they
            // pass 9.
            rateTweenBases[0] = Tween.Value(startMidRate1, midRate1
                , SetMidRate1, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,9);
                });
            rateTweenBases[1] = Tween.Value(startMidRate2, midRate2
                , SetMidRate2, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,9);
                });
            rateTweenBases[2] = Tween.Value(startMidRate3, midRate3
                , SetMidRate3, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,9);
                });
        }
    }
    /// <summary>
    /// Two-mid overload that tweens four colors and, optionally, the single _MidRate. Only the four
    /// color tweens report completion, each passing a maxCount of 4, so onCompleteAction does not
    /// wait for the rate tween.
    /// </summary>
    public void TweenGradient(Color Left,Color LeftMid,Color RightMid,Color Right,float duration,UnityAction onCompleteAction = null,float midRate = -1f) {
        if (isInterruptable) {
            totalFinishedCount = 0;
            Color leftColor1 = gradientMat.GetColor("_ColorLeft");
            Color leftMidColor1 = gradientMat.GetColor("_ColorLeftMid");
            Color rightMidColor1 = gradientMat.GetColor("_ColorRightMid");
            Color rightMidColor2 = gradientMat.GetColor("_ColorRight");
            float startMidRate = gradientMat.GetFloat("_MidRate");
            // Stops only the first four stored color tweens, because the loop breaks after four
            // slots. Tweens in slots 4–11 started by another overload keep running.
            int colorTweenBaseLenghtCount = 4;
            if (colorTweenBases != null) {
                foreach (TweenBase colorTweenBase in colorTweenBases) {
                    if (colorTweenBase != null) {
                        colorTweenBase.Stop();
                    }
                    colorTweenBaseLenghtCount--;
                    if (colorTweenBaseLenghtCount == 0) {
                        break;
                    }
                }
            }
            colorTweenBases[0] = Tween.Value(leftColor1, Left
                , MatLeft, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,4);
                });
            colorTweenBases[1] = Tween.Value(leftMidColor1, LeftMid
                , MatLeftMidSingle, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null, () => {
                    IncreaseFinishedCount(onCompleteAction,4);
                });
            colorTweenBases[2] = Tween.Value(rightMidColor1, RightMid
                , MatRightMidSingle, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction,4);
                });
            colorTweenBases[3] = Tween.Value(rightMidColor2, Right
                , MatRight, duration, 0, Tween.EaseLinear, Tween.LoopType.None,
                null, () => {
                    IncreaseFinishedCount(onCompleteAction,4);
                });
            // -1 means "keep the current _MidRate". Any other value, including 0, starts a rate
            // tween; SetMidRateTwoColor then raises values at or below 0.001 to 0.001.
            if (midRate != -1f) {
                if (rateTweenBases != null && rateTweenBases[0] != null) {
                    rateTweenBases[0].Stop();
                }
                Debug.Log("Çalışacak");
                // This tween has no completion callback and so never touches totalFinishedCount.
                rateTweenBases[0] = Tween.Value(startMidRate, midRate
                    , SetMidRateTwoColor, duration, 0, Tween.EaseLinear, Tween.LoopType.None, null);
            }
        }
    }

    /// <summary>
    /// For the Instant and Linear types, animates _MidRate from 0.5 to ratio and then fades
    /// everything to the winner's color. Other types go straight to the color fade over the full
    /// duration. The whole call is ignored while isInterruptable is false.
    /// </summary>
    public void TweenGradientJurorsWinner(bool isPlayerWon, float ratio, float duration, Color playerWinColor,
        Color enemyWinColor, JuryEffectResultType type, AnimationCurve animCurve = null, UnityAction onCompleteAction = null) {
        if (isInterruptable) {
            if (rateTweenBases != null && rateTweenBases[0] != null) {
                rateTweenBases[0].Stop();
            }
            // Clearing the flag makes TweenGradient calls from elsewhere return without effect
            // while the rate tween runs. The flag is restored in the tween's completion, before
            // the one-second color fade, which would otherwise be ignored as well.
            UnInterruptable();
            if (isPlayerWon) {
                if (type == JuryEffectResultType.Instant || type == JuryEffectResultType.Linear) {
                    // The rate always starts from 0.5, whatever _MidRate currently holds. A null
                    // animCurve falls back to linear easing.
                    rateTweenBases[0] =  Tween.Value(0.5f, ratio, SetMidRateTwoColor, duration, 0, animCurve ?? Tween.EaseLinear, Tween.LoopType.None, completeCallback: () => {
                        Interruptable();
                        TweenGradientSingleColor(playerWinColor,1f, () => {
                            onCompleteAction?.Invoke();
                        });
                    });
                }
                else {
                    // For the other types the flag is restored at once, so the single-color fade
                    // over duration is not blocked.
                    Interruptable();
                    TweenGradientSingleColor(playerWinColor,duration, () => {
                        onCompleteAction?.Invoke();
                    });
                }
                
            }
            else {
                // This branch mirrors the player-won branch but uses enemyWinColor.
                if (type == JuryEffectResultType.Instant || type == JuryEffectResultType.Linear) {
                    rateTweenBases[0] =  Tween.Value(0.5f, ratio, SetMidRateTwoColor, duration, 0, animCurve ?? Tween.EaseLinear, Tween.LoopType.None, completeCallback: () => {
                        Interruptable();
                        TweenGradientSingleColor(enemyWinColor,1f, () => {
                            onCompleteAction?.Invoke();
                        });
                    });
                }
                else {
                    Interruptable();
                    TweenGradientSingleColor(enemyWinColor,duration, () => {
                        onCompleteAction?.Invoke();
                    });
                }
            }
            
        }
    }

    /// <summary>
    /// Greedily chains the rows of an n-by-2 array, with the Left and Right columns taken from
    /// ColorPosition, so that each row's left end is near the previous row's right end. For each
    /// row i, the later row with an end closest to row i's right end is flipped if needed and moved
    /// to i+1. Rates move and flip with their rows. The result is then passed to the refining
    /// coroutine.
    /// </summary>
    public void BubbleSortColors(Color[,] arr, float[] rates, UnityAction<Color[,], float[]> OnBubbleSortComplete) {
        int n = arr.GetLength(0);

        for (var i = 0; i < n; i++) {
            bool swap = false;
            int minIndex = -1;
            Color left = arr[i, (int)ColorPosition.Right];
            // 9999 starts above any possible difference; for RGB values in 0..1, the largest
            // difference is sqrt(3) ≈ 1.73.
            var minDiff = 9999f;
            for (var j = 0; j < n; j++) {
                if (j > i) {
                    var leftRightDiff = ColorDiff(left,arr[j,(int)ColorPosition.Left] );
                    var leftLeftDiff = ColorDiff(left, arr[j,(int)ColorPosition.Right]);
                    // Example: row i's right end is red (1, 0, 0), and row j has left (0, 0, 1)
                    // and right (1, 0, 0.1). The difference to the left end is 1.414 and to the
                    // right end 0.1, so the second branch picks j with swap set. A candidate whose
                    // two ends are equally far away is never picked.
                    if ( leftRightDiff< leftLeftDiff) {
                        if (minDiff > leftRightDiff) {
                            minDiff = leftRightDiff;
                            minIndex = j;
                            swap = false;
                            
                        }
                    }
                    else if (leftRightDiff > leftLeftDiff) {
                        if (minDiff > leftLeftDiff) {
                            minDiff = leftLeftDiff;
                            swap = true;
                            minIndex = j;
                            
                        }
                    }
                    
                }
            }

            if (minIndex != -1) {
                // The chosen row is flipped before it is moved, so its closer end becomes its left
                // end. Its rate becomes 1 minus the rate.
                if (swap) {
                    SwapColor(ref arr,minIndex,ref rates);
                }
                if (i + 1 != minIndex) {
                    SwapRow(ref arr, i+1, minIndex, ref rates);
                }
            }
        }

       
        // The arrays are changed in place, so the coroutine and the final callback see the same
        // objects. 420 is the starting budget of follow-up steps.
        StartCoroutine(ColorInterjection(arr,rates,OnBubbleSortComplete,420));
    }

    /// <summary>
    /// Refines the order one move per frame. All indices wrap modulo 4, so the array is treated as
    /// four rows in a ring, where row 0's previous row is row 3. For each row i, it scores moving i
    /// to sit right after one of the next two rows, either as it is (clockwise) or flipped
    /// (counter-clockwise). The first row with a non-positive score is moved, and a new coroutine
    /// is started.
    /// </summary>
    IEnumerator ColorInterjection(Color[,] arr, float[] rates, UnityAction<Color[,], float[]> OnComplete, int maxNumber = 420,List<SwapTuple> swapTuples = null) {
        if (swapTuples == null) {
            swapTuples = new List<SwapTuple>();
        }
        List<int> indices2 = new List<int>();
        List<int> indices = new List<int>();
        List<bool> swaps = new List<bool>();
        int n = arr.GetLength(0);
        for (int i = 0; i < n; i++) {
            Color left = arr[i, (int) ColorPosition.Left];
            Color right = arr[i, (int) ColorPosition.Right];
            // (i + 3) % 4 is the previous row in the ring; for i = 0 that is row 3.
            var previousRightDiff = ColorDiff(left, arr[(i + 3) % 4, (int) ColorPosition.Right]);
            var rightNextLeftDiff = ColorDiff(right, arr[(i + 1) % 4, (int) ColorPosition.Left]);
            var minDiff = 999f;
            int minIndex = -1;
            bool swap = false;
            // With four rows, j takes the values 0 and 1. The candidate row k is i+1 or i+2 (mod
            // 4), and row i would sit between k and k+1.
            for (int j = 0; j < n - 2; j++) {
                var nextLeftClockWiseDiff =
                    ColorDiff(arr[(i + 1 + j) % 4, (int) ColorPosition.Right], arr[i, (int) ColorPosition.Left]);
                var leftNextRightClockWiseDiff =
                    ColorDiff(arr[i, (int) ColorPosition.Right], arr[(i + 2 + j) % 4, (int) ColorPosition.Left]);
                var nextLeftCounterClockWiseDiff = ColorDiff(arr[(i + 1 + j) % 4, (int) ColorPosition.Right],
                    arr[i, (int) ColorPosition.Right]);
                var leftNextRightCounterClockWiseDiff =
                    ColorDiff(arr[i, (int) ColorPosition.Left], arr[(i + 2 + j) % 4, (int) ColorPosition.Left]);
                // The score is the two new seam differences minus the two seams currently around
                // row i; a negative score means the new seams match better. Example: new seams of
                // 0.1 and 0.2 against current seams of 0.5 and 0.4 give (0.1 − 0.5) + (0.2 − 0.4)
                // = −0.6.
                var clockWiseDiffPower =
                    (nextLeftClockWiseDiff - previousRightDiff)
                    + (leftNextRightClockWiseDiff - rightNextLeftDiff);
                // This is the same score with row i flipped: i's right end faces k's right end,
                // and i's left end faces the left end of row k+1.
                var counterClockWiseDiffPower =
                    (nextLeftCounterClockWiseDiff - previousRightDiff)
                    + (leftNextRightCounterClockWiseDiff - rightNextLeftDiff);
                // Zero-gain moves are accepted. Because the comparison is strict, a
                // counter-clockwise score equal to the clockwise one does not replace it.
                if (clockWiseDiffPower <= 0) {
                    if (minDiff > clockWiseDiffPower) {

                        minDiff = clockWiseDiffPower;
                        minIndex = (i + 1 + j) % 4;
                        swap = false;
                    }
                }
                if (counterClockWiseDiffPower <= 0) {
                    if (minDiff > counterClockWiseDiffPower) {
                        minDiff = counterClockWiseDiffPower;
                        minIndex = (i + 1 + j) % 4;
                        swap = true;
                    }
                }
            }


            // One candidate is recorded per row, but only the first recorded one is applied below.
            if (minIndex != -1) {
                indices2.Add(i);
                indices.Add(minIndex);
                swaps.Add(swap);
            }
        }


        if (indices.Count > 0) {
            int fromIndex = indices2[0];
            int toIndex = indices[0];
            bool swap = swaps[0];

            // swapTuples carries the history of applied moves through every chained coroutine.
            SwapTuple swappingTuple = new SwapTuple(fromIndex,toIndex);
            swapTuples.Add(swappingTuple);
            // Waits one frame before applying the move, so the steps are spread over frames.
            yield return null;
            // The whole move history is checked with the helper. If it repeats, the current
            // arrangement is reported instead of applying this move.
            bool isRepeatingArr = ELVAVAN.RepeatingSequenceHelper.IsRepeatingArr(swapTuples);
            if (!isRepeatingArr) {
                // Wraps the target index. Example: moving from 3 to 1 gives a toIndex of 5, so the
                // loop swaps rows 3↔0 and then 0↔1. The row that was at 3 lands at index 1, and
                // the rows in between shift back one slot, with row 0 wrapping to 3.
                if (fromIndex > toIndex) {
                    toIndex += 4;
                }
                for (int i = fromIndex; i < toIndex; i++) {
                    // The flip is applied once, at the starting slot, before the row begins
                    // moving.
                    if (i == fromIndex && swap) {
                        SwapColor(ref arr, i % 4, ref rates);
                    }

                    SwapRow(ref arr, i % 4, (i + 1) % 4, ref rates);
                }

                // The budget drops by one per step. Once it reaches zero, no further coroutine is
                // started.
                if (maxNumber > 0) {
                    StartCoroutine(ColorInterjection(arr, rates, OnComplete, maxNumber - 1, swapTuples));
                }
            }
            else {
                OnComplete.Invoke(arr, rates);
               
            }

            yield break;
        }

        // Reached when no row had a non-positive score, so the arrangement is reported as final.
        OnComplete.Invoke(arr, rates);
    }

    /// <summary>
    /// Swaps both colors of two rows along with their rates. Arrays are reference types, so the
    /// changes reach the caller even without ref.
    /// </summary>
    public static void SwapRow(ref Color[,] arr, int index, int index2, ref float[] rates) {
        Color leftTemp = arr[index, (int) ColorPosition.Left];
        Color rightTemp = arr[index, (int) ColorPosition.Right];
        float rateTemp = rates[index];
        rates[index] = rates[index2];
        rates[index2] = rateTemp;
        arr[index, (int) ColorPosition.Left] = arr[index2, (int) ColorPosition.Left];
        arr[index, (int) ColorPosition.Right] = arr[index2, (int) ColorPosition.Right];
        arr[index2, (int) ColorPosition.Left] = leftTemp;
        arr[index2, (int) ColorPosition.Right] = rightTemp;
    }

    /// <summary>
    /// Swaps a row's two ends and mirrors its rate to match; for example, 0.3 becomes 0.7.
    /// </summary>
    public static void SwapColor(ref Color[,] arr, int index, ref float[] rates) {
        Color temp = arr[index, (int) ColorPosition.Left];
        arr[index, (int) ColorPosition.Left] = arr[index, (int) ColorPosition.Right];
        arr[index, (int) ColorPosition.Right] = temp;
        rates[index] = 1f - rates[index];
    }

    /// <summary>
    /// Euclidean distance over RGB that ignores alpha. Example: red against blue gives sqrt(2) ≈
    /// 1.414, and identical colors give 0.
    /// </summary>
    public static float ColorDiff(Color c1, Color c2) {
        return Mathf.Sqrt((c1.r - c2.r) * (c1.r - c2.r)
                          + (c1.g - c2.g) * (c1.g - c2.g)
                          + (c1.b - c2.b) * (c1.b - c2.b));
    }

    /// <summary>
    /// These setters are the update callbacks passed to Tween.Value; each writes one shader
    /// property on every tween update.
    /// </summary>
    void SetTopRate(float f) {
        gradientMat.SetFloat("_TopMidRate", f);
    }
    /// <summary>
    /// Writes the same _TopMidRate property as SetTopRate.
    /// </summary>
    void SetMidRate(float f) {
        gradientMat.SetFloat("_TopMidRate", f);
    }

    void SetLeftRate(float f) {
        gradientMat.SetFloat("_LeftMidRate", f);
    }

    void SetRightRate(float f) {
        gradientMat.SetFloat("_RightMidRate", f);
    }

    void SetBottomRate(float f) {
        gradientMat.SetFloat("_BottomMidRate", f);
    }
    void MatUpperLeft(Color c) {
        gradientMat.SetColor("_UpperTriangleLeft", c);
    }

    void MatLeft(Color c) {
        gradientMat.SetColor("_ColorLeft", c);
    }

    void MatMid(Color c) {
        gradientMat.SetColor("_ColorMid", c);
    }
    void MatLeftMidSingle(Color c) {
        gradientMat.SetColor("_ColorLeftMid", c);
    }
    void MatLeftMid2Single(Color c) {
        gradientMat.SetColor("_ColorLeftMid2", c);
    }

    void MatRightMidSingle(Color c) {
        gradientMat.SetColor("_ColorRightMid", c);
    }
    void MatRightMid2Single(Color c) {
        gradientMat.SetColor("_ColorRightMid2", c);
    }

    void MatRight(Color c) {
        gradientMat.SetColor("_ColorRight", c);
    }

    /// <summary>
    /// Raises values at or below 0.001 to 0.001, so 0 and −0.2 both become 0.001. There is no upper
    /// limit here, unlike SetMidRate3, which also caps values at 0.99.
    /// </summary>
    public void SetMidRateTwoColor(float f) {
        if (f <= 0.001) {
            f = 0.001f;
        }

        gradientMat.SetFloat("_MidRate", f);
    }

    public void SetMidRate1(float f) {
        if (f <= 0.001) {
            f = 0.001f;
        }

        gradientMat.SetFloat("_MidRate1", f);
    }
    public void SetMidRate2(float f) {
        if (f <= 0.001) {
            f = 0.001f;
        }

        gradientMat.SetFloat("_MidRate2", f);
    }
    public void SetMidRate3(float f) {
        if (f <= 0.001) {
            f = 0.001f;
        }
        else if (f >= 0.99f) {
            f = 0.99f;
        }

        gradientMat.SetFloat("_MidRate3", f);
    }
    void MatUpperRight(Color c) {
        gradientMat.SetColor("_UpperTriangleRight", c);
    }

    void MatTop(Color c) {
        gradientMat.SetColor("_ColorTop", c);
    }

    void MatBot(Color c) {
        gradientMat.SetColor("_ColorBot", c);
    }
    void MatBottomLeft(Color c) {
        gradientMat.SetColor("_BottomTriangleLeft", c);
    }

    void MatBottomRight(Color c) {
        gradientMat.SetColor("_BottomTriangleRight", c);
    }
    void MatRightTop(Color c) {
        gradientMat.SetColor("_RightTriangleTop", c);
    }

    void MatRightBottom(Color c) {
        gradientMat.SetColor("_RightTriangleBottom", c);
    }
    void MatLeftTop(Color c) {
        gradientMat.SetColor("_LeftTriangleTop", c);
    }

    void MatLeftBottom(Color c) {
        gradientMat.SetColor("_LeftTriangleBottom", c);
    }

    /// <summary>
    /// Each mid setter writes both the Mid1 and Mid2 properties with the same color.
    /// </summary>
    void MatUpperMid(Color c) {
        gradientMat.SetColor("_UpperTriangleMid1", c);
        gradientMat.SetColor("_UpperTriangleMid2", c);
    }

    void MatRightMid(Color c) {
        gradientMat.SetColor("_RightTriangleMid1", c);
        gradientMat.SetColor("_RightTriangleMid2", c);
    }

    void MatLeftMid(Color c) {
        gradientMat.SetColor("_LeftTriangleMid1", c);
        gradientMat.SetColor("_LeftTriangleMid2", c);
    }

    void MatBottomMid(Color c) {
        gradientMat.SetColor("_BottomTriangleMid1", c);
        gradientMat.SetColor("_BottomTriangleMid2", c);
    }
}
