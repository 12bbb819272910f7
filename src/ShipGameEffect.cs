using UnityEngine;

// a part of a ship model shown only in play
public class ShipGameEffect : MonoBehaviour
{
}
