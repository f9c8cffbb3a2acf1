using UnityEngine;

/// <summary>
/// The player's movement controller; GamePlayButtons only holds a field of this type.
/// </summary>
public class FPSController : MonoBehaviour
{
}
