using UnityEngine;

/// <summary>
/// Holds an array of enemy prefabs; its Start and Update do nothing.
/// </summary>
public class XanSpawner : MonoBehaviour
{
public GameObject[] enemies;

void Start () 
{
}
void Update () 
{
}
}
