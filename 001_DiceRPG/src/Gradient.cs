using UnityEngine;

/// <summary>
/// Colour-gradient effect of a UI text; the loader turns it off to show an error in plain red.
/// </summary>
public class Gradient : MonoBehaviour
{
}
