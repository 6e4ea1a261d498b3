/*
 * Static geometry helpers for collision tests. The two intersection routines and the returned
 * points work in the X–Z plane, ignore Y and set Y to 0. PointInTriangle and
 * DistanceLineSegmentToPoint use full 3D vectors. Each public method stands alone, except that
 * PointInTriangle relies on the private SameSide test.
 */
using System;
using Microsoft.Xna.Framework;

namespace Robot_Platformer.Helpers.MathMesh
{
    /// <summary>
    /// Geometric collision
    /// </summary>
    static class GeoCol
    {
        /// <summary>
        /// Intersection of two lines
        /// </summary>
        /// <param name="point1">line 1 start point</param>
        /// <param name="point2">line 1 end point</param>
        /// <param name="point3">line 2 start point</param>
        /// <param name="point4">line 2 end point</param>
        /// <param name="intersectionPoint">point of intersection</param>
        /// <returns>point of intersection exist = true</returns>
        public static bool LineCrossLinePoint(Vector3 point1, Vector3 point2, Vector3 point3, Vector3 point4, ref Vector3 intersectionPoint)
        {
            // Before the division below, s1 and s2 are cross-product numerators. After dividing by
            // the shared denominator, s1 is the position along segment 1 and s2 the position along
            // segment 2, where 0 is the start point and 1 the end point.
            float s1 = (point4.X - point3.X) * (point1.Z - point3.Z) - (point4.Z - point3.Z) * (point1.X - point3.X);
            float s2 = (point2.X - point1.X) * (point1.Z - point3.Z) - (point2.Z - point1.Z) * (point1.X - point3.X);

            // The denominator is the 2D cross product of the two direction vectors. It is zero
            // exactly when the lines are parallel.
            float area = (point4.Z - point3.Z) * (point2.X - point1.X) - (point4.X - point3.X) * (point2.Z - point1.Z);

            // Clamp leaves the value unchanged only when |area| <= 0.00001, so this treats a
            // near-zero denominator as parallel.
            if (MathHelper.Clamp(area, -0.00001f, 0.00001f) == area)
            {
                // parallel or same lines
                if (MathHelper.Clamp(s1, -0.00001f, 0.00001f) == s1 && MathHelper.Clamp(s2, -0.00001f, 0.00001f) == s2)
                {
                    // The lines are collinear, so the midpoint of the first segment is reported.
                    // The method does not check whether the two segments overlap.
                    intersectionPoint = (point1 + point2) / 2;
                    return true;
                }
                return false;
            }

            s1 /= area;
            s2 /= area;

            // Both parameters must lie in [0,1] for the segments to cross. For example, with
            // (0,0)-(2,0) and (1,-1)-(1,1) in X,Z: area=4, s1=2/4=0.5 and s2=2/4=0.5, so the point
            // is (1,0,0).
            if (s1 >= 0 && s1 <= 1 && s2 >= 0 && s2 <= 1)
            {
                // coordinate
                intersectionPoint = new Vector3(point1.X + s1 * (point2.X - point1.X), 0, point1.Z + s1 * (point2.Z - point1.Z));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Intersection of circle and line
        /// </summary>
        /// <param name="startPos">line start coordinates</param>
        /// <param name="endPos">line end coordinates</param>
        /// <param name="cX">circle X</param>
        /// <param name="cZ">circle Z</param>
        /// <param name="cScale">circle radius</param>
        /// <param name="intersectPositions">point of intersection 1 or 2</param>
        /// <returns>point of intersection exist = true</returns>
        public static bool CircleLinePoint(Vector3 startPos, Vector3 endPos, float cX, float cZ, float cScale, ref Vector3 intersectPositions)
        {
            // a, b and c are the coefficients of the quadratic in t for |start + t(end-start) -
            // centre|² = r². The roots are not limited to [0,1], so the whole infinite line is
            // tested, not just the segment.
            double a = 0, b = 0, c = 0, s1 = 0, s2 = 0, detA = 0;
            a = ((endPos.X - startPos.X) * (endPos.X - startPos.X) + (endPos.Z - startPos.Z) * (endPos.Z - startPos.Z));
            b = 2 * ((endPos.X - startPos.X) * (startPos.X - cX) + (endPos.Z - startPos.Z) * (startPos.Z - cZ));
            c = cX * cX + cZ * cZ + startPos.X * startPos.X + startPos.Z * startPos.Z -
                2 * (cX * startPos.X + cZ * startPos.Z) - cScale * cScale;
            detA = b * b - 4 * a * c;

            // A determinant of exactly zero means the line touches the circle at a single tangent
            // point.
            if (detA == 0)
            {
                s1 = -b / (2 * a);
                intersectPositions = new Vector3((float)(startPos.X + s1 * (endPos.X - startPos.X)), 0, (float)(startPos.Z + s1 * (endPos.Z - startPos.Z)));
                return true;
            }
            // With two crossings, the two points are averaged, which gives the midpoint of the
            // chord. For example, start (-2,0), end (2,0), centre (0,0), r=1: a=16, b=-16, c=3,
            // det=64, so t=0.75 gives x=1, t=0.25 gives x=-1, and the result is (0,0,0).
            if (detA > 0)
            {
                s1 = (-b + System.Math.Sqrt(b * b - 4 * a * c)) / (2 * a);
                intersectPositions = new Vector3((float)(startPos.X + s1 * (endPos.X - startPos.X)), 0, (float)(startPos.Z + s1 * (endPos.Z - startPos.Z)));
                s2 = (-b - System.Math.Sqrt(b * b - 4 * a * c)) / (2 * a);
                intersectPositions += new Vector3((float)(startPos.X + s2 * (endPos.X - startPos.X)), 0, (float)(startPos.Z + s2 * (endPos.Z - startPos.Z)));
                intersectPositions /= 2;
                
                return true;
            }
            return false;
        }

        /// <summary>
        /// Crosses the edge b-a with each point's offset from a. A non-negative dot product means
        /// both points are on the same side of the line ab, or on it.
        /// </summary>
        private static bool SameSide(Vector3 p1, Vector3 p2, Vector3 a, Vector3 b)
        {
            Vector3 cp1 = Vector3.Cross(b - a, p1 - a);
            Vector3 cp2 = Vector3.Cross(b - a, p2 - a);
            if (Vector3.Dot(cp1, cp2) >= 0) return true;
            else return false;
        }
        
        /// <summary>
        /// p is inside the triangle, or on its border, when it lies on the same side of every edge
        /// as that edge's opposite vertex.
        /// </summary>
        public static bool PointInTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            if (SameSide(p, a, b, c) && SameSide(p, b, a, c) &&
                SameSide(p, c, a, b)) return true;
            else return false;
        }



        /// <summary>
        /// Returns the distance from p to the nearest point on segment AB. It also overwrites p
        /// with that nearest point, so callers receive both results.
        /// </summary>
        public static float DistanceLineSegmentToPoint(Vector3 A, Vector3 B, ref Vector3 p)
        {
            Vector3 ta = B - A;
            ta.Normalize();

            // d is the signed length of the projection of p-A onto the unit direction of AB. For
            // example, with A(0,0,0), B(10,0,0) and p(4,0,3): d=4, the nearest point is (4,0,0),
            // the method returns 3, and p becomes (4,0,0).
            float d = Vector3.Dot(p, ta) - Vector3.Dot(A, ta);

            Vector3 plane;
            // Projections before A or past B are clamped to the matching endpoint. For example,
            // p(-2,0,1) gives d=-2, so the nearest point is A and the distance is √5.
            if (d < 0)
            {
                plane = A;
            }
            else if (d > Vector3.Distance(A, B))
            {
                plane = B;
            }
            else
            {
                plane = A + d * ta;
            }

            float ret = Vector3.Distance(plane, p);
            p = plane;
            return ret;
        }
    }
}
