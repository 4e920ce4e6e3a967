using UnityEngine;

/// <summary>
/// Marks a level's water, which GameManager shows and hides.
/// </summary>
public class Water : MonoBehaviour
{
}
