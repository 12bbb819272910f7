using UnityEngine;

// marks where a thruster is attached to a ship model
public class ThrusterSpawnPoint : MonoBehaviour
{
}
