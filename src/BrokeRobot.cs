using UnityEngine;

/// <summary>
/// Marks a broken robot lying about the ship. Life removes it when the robot is blown apart.
/// </summary>
public class BrokeRobot : MonoBehaviour {
}
