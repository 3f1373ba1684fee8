using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Serializable so the Color event can be wired up in the Inspector.
/// </summary>
[System.Serializable] public class ColorChangedEvent : UnityEvent<Color> {}
public class HSVChangedEvent : UnityEvent<float, float, float> {}

public class TestCompression : MonoBehaviour
{
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
