using UnityEngine;

/// <summary>
/// The store panel. ShowLevels and ShowStats clear its showLevels and removeLevels flags when they
/// open their own panel.
/// </summary>
public class showInAppPurchase : MonoBehaviour
{
    public bool showLevels;
    public bool removeLevels;
}
