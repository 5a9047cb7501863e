using UnityEngine;

public class TestScript : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
        // Logs after one second, then every half second until A is pressed.
        InvokeRepeating("RepeatDis", 1f, .5f);
    }
	
	// Update is called once per frame
	void Update ()
	{
        if (Input.GetKey(KeyCode.A))
        {
            CancelInvoke("RepeatDis");
        }
	}

    void RepeatDis()
    {
        Debug.Log("asdfaSDF");
    }
}
