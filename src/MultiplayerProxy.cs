/*
 * Registers its panel with the UI manager on enable and sets the scroll speed of every PanningLoop
 * under its "RoadMask" child.
 */
using UnityEngine;

public class MultiplayerProxy : MonoBehaviour
{
    private PanningLoop[] roads;
    private Transform roadMask;
    private UIManager uiManager;
    private PlayerController player;
    private void Awake()
    {
        uiManager = UIManager.instance;
        roadMask = transform.FindChild("RoadMask");
        roads = roadMask.GetComponentsInChildren<PanningLoop>();
    }

    void OnEnable()
    {
        // Reassigned on each enable so UIManager holds the current panel.
        uiManager.multiplayerPanel = this.gameObject;
    }

    public void SetMPPanspeed(float speed)
    {
        if (roads.Length > 0)
        {
            foreach (PanningLoop road in roads)
            {
                // The sign is flipped, so a positive speed pans the roads in the negative
                // direction.
                road.panSpeed = -speed;
            }
        }
    }
}
