using Microsoft.Xna.Framework;

namespace Robot_Platformer.Helpers.MathMesh
{
    public static class GeomUtil
    {
        /// <summary>
        /// Makes a world matrix containing scale, translation, and Y-rotation.
        /// </summary>
        /// <param name="pos">The position</param>
        /// <param name="rot">The rotation</param>
        /// <param name="scale">The scale</param>
        /// <param name="world">The output</param>
        public static void GetWorldMatrix(
            ref Vector3 pos,
            ref Vector3 rot, ref float scale,
            ref Matrix world)
        {
            // Row-vector order in XNA: the matrix scales first, then rotates about Y, then
            // translates. rot.X and rot.Z are ignored.
            world = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rot.Y) * Matrix.CreateTranslation(pos);
        }
        /// <summary>
        /// Makes a world matrix containing scale, translation, and Y-, X- and Z-rotation.
        /// </summary>
        /// <param name="pos">The position</param>
        /// <param name="rot">The rotation</param>
        /// <param name="scale">The scale</param>
        /// <param name="world">The output</param>
        public static void GetFullWorldMatrix(
            ref Vector3 pos,
            ref Vector3 rot, ref float scale,
            ref Matrix world)
        {
            // The rotation is applied as Y, then X, then Z, after scaling and before translation.
            // Changing the order gives a different orientation.
            world = Matrix.CreateScale(scale) *
                Matrix.CreateRotationY(rot.Y) *
                Matrix.CreateRotationX(rot.X) *
                Matrix.CreateRotationZ(rot.Z) *
                Matrix.CreateTranslation(pos);
        }

        /// <summary>
        /// Normalizes the inputvector unless the length of it is near-zero.
        /// </summary>
        /// <param name="vec">The vector to normalize</param>
        public static void CheckAndNormelize(ref Vector3 vec)
        {
            // The threshold is on the squared length, so vectors shorter than 1e-4 become zero
            // instead of producing NaN from normalization.
            if (vec.LengthSquared() < 1e-8)
                vec = Vector3.Zero;
            else
                vec.Normalize();
        }

    }
}
