using UnityEngine;

/// <summary>
/// A stage's colour set, as EnvironmentColor hands it out.
/// </summary>
public class StageColor {
	public int stageNum;
	public ColorMaterials colorMaterials;
}

public class ColorMaterials {
	public Color32 fogCamera;
	public Color32 ambientColor;
	public Color32 roadMatColor;
	public Color32 roadGlowColor;
	public Color32 enemyMatColor;
	public Color32 ringMatColor;
	public Color32 tunnelMatColor;
	public Color32 colliderMatColor;
	public Color32 frameGlowMatColor;
	public Color32 boostMatColor;
}
