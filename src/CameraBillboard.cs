using UnityEngine;
using Utilities;

public class CameraBillboard : EMonoBehaviour {

	public float lookAtRange = 2500f;
    private Camera mainCam;
    private Transform camT;
    private Quaternion q;
    private Vector3 cacheRot;
    
    void Start ()
    {
        mainCam = Camera.main;

        if (mainCam != null)
        {
            camT = Camera.main.transform;
        }
        else
        {
            camT = transform;
        }

        q = new Quaternion(0, 0, 0, 0);
        cacheRot = Vector3.zero;
    }
    
    void Update ()
    {
        // Camera.main is read once in Start, so a main camera that appears later is never used.
        if (mainCam == null)
            return;

            // Squared lengths avoid a square root. Beyond range, the last rotation stays.
            if ((transform.position - camT.position).sqrMagnitude < lookAtRange * lookAtRange)
            {
                q = Quaternion.LookRotation(camT.position - transform.position);
                
                //create a copy, then
                cacheRot = q.eulerAngles;
                
                //drop the rotation on the x axis for sliding 2d image
                cacheRot.x = 0f;
                
                //reassigntoQ
                q.eulerAngles = cacheRot;
                
                //and then set your object's rotation to it
                transform.rotation = q;
            }
    }
}
