using UnityEngine;

/// <summary>
/// The info panel beside the analytics bar chart. The popup holds it in the scene but sets nothing
/// on it; the tapped bar's name goes to the popup's own description text.
/// </summary>
public class InfoBox : MonoBehaviour
{
}
