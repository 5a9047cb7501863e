/*
 * Sets the first terrain rule's key vertex height range and angle for each stage. The height grows
 * from 0 to 350 over the first eleven stages, and speed-run stages use a fixed 50.
 */
using UnityEngine;
using System.Linq;

public class RoadSpecs {
	
	/*CONSTANT VARIABLE VALUES */
	private float minVertexHeight = 0f;
	private float maxVertexHeight = 350f;


	TerrainDisplayer terrainDisplayer;
	Endless2DTerrain.TerrainRule[] tRule;

	public struct RoadDetails{
		public float minimumKeyVertexHeight;
		public float maximumKeyVertexHeight;
		public float angle;
	}


	public RoadSpecs (TerrainDisplayer t){
		terrainDisplayer = t;
		tRule = t.Rules.ToArray ();
	}

	public void AdjustRoadSpecs(Stage s){
		RoadDetails details = GetRoadDetails(s);

		terrainDisplayer.Rules[0].MinimumKeyVertexHeight = details.minimumKeyVertexHeight;
		terrainDisplayer.Rules[0].MaximumKeyVertexHeight = details.maximumKeyVertexHeight;
		terrainDisplayer.Rules[0].Angle = details.angle;
	}

	private RoadDetails GetRoadDetails(Stage s){
		RoadDetails ri = new RoadDetails();
		// Stage 1 gives t=0 and height 0. Stage 6 gives 0.5 and height 175. Stage 11 and above
		// clamp to 350.
		float t = Mathf.Clamp((s.stageNumber-1) * 0.1f, 0, 1);
		bool isSpeedRun = s.stageType == StageType.SPEED_RUN;
		ri.maximumKeyVertexHeight = isSpeedRun ? 50 : Mathf.Lerp (this.minVertexHeight, this.maxVertexHeight, t);
		// The range is always symmetric around zero.
		ri.minimumKeyVertexHeight = -ri.maximumKeyVertexHeight;
		ri.angle = 0;
		return ri;
	}

	private RoadDetails GetDefaultRoadDetails(){
		return new RoadDetails(){
			minimumKeyVertexHeight = tRule[0].MinimumKeyVertexHeight,
			maximumKeyVertexHeight = tRule[0].MaximumKeyVertexHeight,
			angle = tRule[0].Angle,
		};		
	}


}
