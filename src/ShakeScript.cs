using UnityEngine;

/// <summary>
/// Carried by the player object; the game-over scripts fetch it from the player. Nothing is called
/// on it.
/// </summary>
public class ShakeScript : MonoBehaviour
{
}
