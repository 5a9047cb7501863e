using UnityEngine;

/// <summary>
/// Colours the scene for a stage: fog, ambient light and the shared materials.
/// </summary>
public class EnvironmentManager : MonoSingleton<EnvironmentManager> {

	public Material roadMaterial;
	public Material roadGlowMaterial;
	public Material enemyMaterial;
	public Material ringMaterial;
	public Material tunnelMaterial;
	public Material colliderMaterial;
	public Material frameGlowMaterial;
	public Material boostMaterial;

	public void UpdateEnvironment (int stageNumber) {
		ColorMaterials colors = EnvironmentColor.getInstance.CurrentStageColor (stageNumber).colorMaterials;
		RenderSettings.fogColor = colors.fogCamera;
		RenderSettings.ambientLight = colors.ambientColor;
		roadMaterial.color = colors.roadMatColor;
		roadGlowMaterial.color = colors.roadGlowColor;
		enemyMaterial.color = colors.enemyMatColor;
		ringMaterial.color = colors.ringMatColor;
		tunnelMaterial.color = colors.tunnelMatColor;
		colliderMaterial.color = colors.colliderMatColor;
		frameGlowMaterial.color = colors.frameGlowMatColor;
		boostMaterial.color = colors.boostMatColor;
	}
}
