/*
 * Plain value type holding X and Z coordinates and a Radius.
 */
namespace Robot_Platformer.Helpers.MathMesh
{
    public struct CircleMy
    {
        public float X;
        public float Z;
        public float Radius;
    }
}
