using UnityEngine;
using System.Collections.Generic;
using Endless2DTerrain;

/// <summary>
/// Lays the road ahead of the player into VertexManager, one TerrainPiece at a time, and removes
/// the pieces far behind. Key vertices get a height within Rules[0] and the vertices between them
/// are eased from one key height to the next.
/// </summary>
public class TerrainDisplayer : MonoBehaviour {

	public List<TerrainRule> Rules = new List<TerrainRule> ();
	public PrefabManager PrefabManager;

	public float vertexSpacing = 10;
	public int keyVertexInterval = 50;
	public int verticesPerPiece = 50;
	public int verticesAhead = 150;
	public int piecesBehind = 2;
	public int stageLength = 1200;	// vertices; at the default speed of 450 a stage takes about 27 s

	private TerrainPool pool = new TerrainPool ();
	private VertexManager vManager;
	private float fromHeight;
	private float toHeight;

	void Awake () {
		vManager = VertexManager.instance;
		PrefabManager = new PrefabManager (vManager, stageLength);
	}

	void Update () {
		if (!vManager.initialized) {
			StartRoad ();
		}
		while (vManager.vertices.Count < vManager.currentIndex + verticesAhead) {
			AddPiece ();
		}
		while (pool.TerrainPieces.Count > 0 &&
			pool.TerrainPieces [0].LastVertexIndex < vManager.currentIndex - verticesPerPiece * piecesBehind) {
			pool.Remove (pool.TerrainPieces [0]);
		}
	}

	/// <summary>
	/// Starts the given stage's stretch of road where the player is.
	/// </summary>
	public void GenerateObject (Stage stage) {
		PrefabManager.StartStage ();
	}

	void StartRoad () {
		while (pool.TerrainPieces.Count > 0) {
			pool.Remove (pool.TerrainPieces [0]);
		}
		vManager.vertices.Clear ();
		vManager.currentIndex = 0;
		fromHeight = toHeight = 0;
		vManager.initialized = true;
	}

	void AddPiece () {
		TerrainRule rule = Rules [0];
		List<Vector3> vertices = vManager.vertices;
		for (int n = 0; n < verticesPerPiece; n++) {
			int i = vertices.Count;
			if (i % keyVertexInterval == 0) {
				fromHeight = toHeight;
				toHeight = Random.Range (rule.MinimumKeyVertexHeight, rule.MaximumKeyVertexHeight);
			}
			float t = (i % keyVertexInterval) / (float)keyVertexInterval;
			float z = i * vertexSpacing;
			float y = Mathf.Lerp (fromHeight, toHeight, (1 - Mathf.Cos (t * Mathf.PI)) / 2) + z * Mathf.Tan (rule.Angle * Mathf.Deg2Rad);
			vertices.Add (new Vector3 (0, y, z));
		}
		pool.Add (new TerrainPiece {
			TerrainObject = new GameObject ("Terrain Piece " + pool.TerrainPieces.Count),
			LastVertexIndex = vertices.Count - 1
		});
	}
}
