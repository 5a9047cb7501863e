using UnityEngine;

/// <summary>
/// Kept as the type of MissileLauncher's unused camAim field; it has no behaviour.
/// </summary>
public class CameraAiming : MonoBehaviour {

}
