/*
 * Stores a title string and a GameObject reference; OpenMenu has an empty body.
 */
using UnityEngine;

public class SimulationObject : MonoBehaviour
{
    public string SimulationNodeTitle;
    public GameObject infoObject;
    public void OpenMenu()
    {
    }
}
