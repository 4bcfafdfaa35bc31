using UnityEngine;

/// <summary>
/// An on-screen button's wiring: a click sends method to target, as the UI kit's button message does.
/// </summary>
public class ButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string method;
}
