/*
 * Holds one VariationState value, set per component in the Inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

public class ArgumentVariationStateEntity : MonoBehaviour
{
    public VariationState buttonVariationState;
}
