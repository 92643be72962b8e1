using UnityEngine;

/// <summary>
/// Ring spawner; the power-up and egg waits are measured against its interval.
/// </summary>
public class RingSpawnScript : MonoBehaviour
{
    public int ringSpawnTime = 4;
}
