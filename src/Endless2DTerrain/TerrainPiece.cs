using UnityEngine;

namespace Endless2DTerrain
{
    /// <summary>
    /// One stretch of road: its object, and the last vertex it covers.
    /// </summary>
    public class TerrainPiece
    {
        public GameObject TerrainObject;
        public int LastVertexIndex;
    }
}
