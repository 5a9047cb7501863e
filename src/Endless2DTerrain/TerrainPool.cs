/*
 * Keeps a list of live terrain pieces; pieces are added as they are built and removed together
 * with their scene object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Endless2DTerrain
{
    public class TerrainPool
    {

        public TerrainPool()
        {
            TerrainPieces = new List<TerrainPiece>();
        }

        public List<TerrainPiece> TerrainPieces { get; set; }

        public void Add(TerrainPiece tp)
        {
            TerrainPieces.Add(tp);
        }

        public void Remove(TerrainPiece tp)
        {
            TerrainPieces.Remove(tp);
            // The object is destroyed immediately rather than at frame end, after it has left the
            // list.
            GameObject.DestroyImmediate(tp.TerrainObject);
        }
    }
}
