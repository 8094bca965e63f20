using UnityEngine;

/// <summary>
/// A carrying robot that Life keeps a reference to (its carryRobot field); nothing in the
/// scripts reads or calls it.
/// </summary>
public class CarryBot : MonoBehaviour {
}
