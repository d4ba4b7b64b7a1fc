using DiceRPG.ServiceModel.Types;
using UnityEngine;

/// <summary>
/// A die shown in the combat dice collection; its faces spread out for inspection and fold back.
/// </summary>
public class DieDisplay3D : MonoBehaviour
{
    public Die Die { get; set; }

    public bool FacesExploded { get; private set; }

    public void ExplodeFaces(float distance, float scale, float duration, bool showProbabilities, bool showCounters)
    {
        FacesExploded = true;
    }

    public void CollapseFaces(bool immediate)
    {
        FacesExploded = false;
    }
}

/// <summary>
/// Overlay on a displayed die counting its uses (found by type under the die).
/// </summary>
public class DieCounterDisplay : MonoBehaviour
{
}

/// <summary>
/// Overlay on a displayed die showing its durability (found by type under the die).
/// </summary>
public class DieDurabilityDisplay : MonoBehaviour
{
}
