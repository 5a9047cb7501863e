/*
 * Positions and turns a warning arrow each frame along the path stored in VertexManager, following
 * the player's progress ratio along the current segment. Its size shrinks as the main camera's
 * field of view widens.
 */
using UnityEngine;

public class MissileWarning : MonoBehaviour
{

    private const int FIXEDPOS = -1;
    private const int ADVPOS = 0;

    public float offset = 0.36f;
    private GameObject _player;
    private PlayerController _playerCtrl;
    private Movable _playerMovableComp;

    private Vector3 lookDirection;
    private Vector3 diffX;

    void Awake()
    {
        // GameObject.Find returns null if no object is named "Player", and the GetComponent call
        // then throws.
        _player = GameObject.Find("Player");
        _playerCtrl = _player.GetComponent<PlayerController>();
        _playerMovableComp = _playerCtrl.GetComponent<Movable>();
    }

    void LateUpdate()
    {
        FindPosAndRotation();
    }

    // adjust the arrow position according to player,relative to enemy front position
    void FindPosAndRotation()
    {
        // For example, fov 60 gives 35/60 + 0.36 ≈ 0.94, while fov 35 gives 1.36, which clamps to
        // 1.
        transform.localScale = Vector3.one * Mathf.Clamp01(35 / Camera.main.fieldOfView + offset);
        // Needs currentIndex ≥ 1 and currentIndex+1 < count so the vertices at currentIndex-1,
        // currentIndex and currentIndex+1 all exist; otherwise the arrow keeps its last pose.
        if (VertexManager.instance.currentIndex > 0 && VertexManager.instance.vertices.Count > VertexManager.instance.currentIndex + 1)
        {
            // A lies on the previous segment and B on the current one, both at the player's ratio,
            // so the arrow sits one segment behind and points forward.
            Vector3 tmpPos_A = Vector3.Lerp(VertexManager.instance.vertices[VertexManager.instance.currentIndex + FIXEDPOS], VertexManager.instance.vertices[VertexManager.instance.currentIndex + FIXEDPOS + 1],
                                            _playerMovableComp.GetRatioVertexIndex());
            Vector3 tmpPos_B = Vector3.Lerp(VertexManager.instance.vertices[VertexManager.instance.currentIndex], VertexManager.instance.vertices[VertexManager.instance.currentIndex + 1],
                                            _playerMovableComp.GetRatioVertexIndex());
            transform.position = tmpPos_A;
            lookDirection = tmpPos_B - tmpPos_A;
            Quaternion rotation = Quaternion.LookRotation(lookDirection);
            // Adds a 90° yaw on top of the look rotation.
            rotation *= Quaternion.Euler(0, 90f, 0);
            transform.rotation = rotation;
        }
    }
}
