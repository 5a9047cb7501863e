/*
 * Each frame, including in edit mode, the Light on this object is given the scene's fog color.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class GetFogColorLigth : MonoBehaviour
{
    private Light light;
    private void Start()
    {
        light = this.GetComponent<Light>();
    }

    private void Update()
    {
        light.color = RenderSettings.fogColor;
    }
}
