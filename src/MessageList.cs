using UnityEngine;

/// <summary>
/// A list of messages that InterAction keeps a reference to (its msg field); nothing in the
/// scripts reads or calls it.
/// </summary>
public class MessageList : MonoBehaviour {
}
