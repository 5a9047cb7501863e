using UnityEngine;

/// <summary>
/// This script is for bending the Stage 8 Level Curve Mesh Effect.
/// Attached to LevelCurve gameObject of Stage 8.
/// </summary>
[ExecuteInEditMode]
public class MeshBending : MonoBehaviour 
{
	/// <summary>
	/// The max range at which the mesh will be deformed.
	/// </summary>
	public float maxRange;

	/// <summary>
	/// Draw the mesh in SIN and COS wave
	/// </summary>
	public bool Sin = true;

	/// <summary>
	/// The culling mask point rotation.
	/// </summary>
	public Transform referRotation;

	private MeshFilter meshFilter;
	private int flip = 1;

	void Start () 
	{
		meshFilter = GetComponent<MeshFilter>();
	}
	
	/// <summary>
	/// With ExecuteInEditMode this also runs in the editor, and writing sharedMesh changes the mesh
	/// asset for every object that uses it.
	/// </summary>
	void Update () 
	{
		// The mesh needs at least 3 vertices, since indices 0 and 2 are written.
		Vector3[] vertices = meshFilter.sharedMesh.vertices; //Array of vertices

		Debug.Log(vertices[0]);
		// Depending on whether Sin is true, we manage the Cos and Sin waves accordingly.
		float sinAxis;
		float cosAxis = 0;
		if(Sin)
		{
			// draw SIN wave from the rotation of the reference.
			sinAxis = Mathf.SmoothStep(0, maxRange, Mathf.Sin(referRotation.eulerAngles.x / 66));

			// same as above just with COS wave
			cosAxis = Mathf.Lerp(1, maxRange, (Mathf.Cos(referRotation.eulerAngles.x / 45)));
		}
		else
		{
			// same as above just sin and cos are flipped.
			sinAxis = Mathf.Lerp(0, maxRange, Mathf.Cos(referRotation.eulerAngles.x / 66));
			cosAxis = Mathf.Lerp(1, maxRange, Mathf.Sin(referRotation.eulerAngles.x / 45));
		}

		// Here we are going to set vertex 0 of the mesh, changing its y and z axis.
		vertices[0] = new Vector3(vertices[0].x,  Mathf.Abs(sinAxis), cosAxis);

		// The third vertex gets the two values swapped, with y inverted.
		vertices[2] = new Vector3(vertices[2].x, -Mathf.Abs(cosAxis), sinAxis);

		// Vertices must be assigned back, because the vertices property returns a copy.
		meshFilter.sharedMesh.vertices = vertices;

		// Recalculate the bounding volume of the mesh.
		meshFilter.sharedMesh.RecalculateBounds();
	}
}
