namespace Endless2DTerrain
{
    /// <summary>
    /// Shape of the road: key vertex heights between the two bounds, sloped by Angle in degrees.
    /// </summary>
    public class TerrainRule
    {
        public float MinimumKeyVertexHeight;
        public float MaximumKeyVertexHeight;
        public float Angle;
    }
}
