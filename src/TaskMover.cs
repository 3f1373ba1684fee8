/*
 * Component that only carries an autoNew inspector flag and has no behaviour of its own.
 */
using UnityEngine;

public class TaskMover : MonoBehaviour
{
    public bool autoNew;
}
