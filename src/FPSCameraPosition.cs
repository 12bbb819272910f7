using UnityEngine;

// where the first-person camera sits on a ship model
public class FPSCameraPosition : MonoBehaviour
{
}
