using System;
using System.Collections.Generic;
using UnityEngine;

public class DouglasPeucker
{

    /// <summary>
    /// Simplifies a stroke by keeping only points further than tolerance from the chord between
    /// kept neighbours. Lists under 3 points are returned unchanged, as the same instance.
    /// </summary>
    public static List<Vector2> DouglasPeuckerReduction(List<Vector2> points, double tolerance)
    {
        if (points == null || points.Count < 3)
        {
            return points;
        }

        Int32 firstPoint = 0;
        Int32 lastPoint = points.Count - 1;
        List<Int32> pointIndexsToKeep = new List<Int32>();

        pointIndexsToKeep.Add(firstPoint);
        pointIndexsToKeep.Add(lastPoint);
        
        // When the stroke ends where it starts, the chord has zero length and the distance would
        // divide by zero, so the end point is moved back past duplicates of the start.
        while (points[firstPoint].Equals(points[lastPoint]))
        {
            lastPoint--;
            if (lastPoint < 3) return points;
        }
        // The moved end point is kept too, so the last distinct point is not dropped.
        if (lastPoint < points.Count - 1) pointIndexsToKeep.Add(lastPoint);

        //Additional recursive Douglas Peucker reduction

        DouglasPeuckerReduction(points, firstPoint, lastPoint, tolerance, ref pointIndexsToKeep);

        List<Vector2> returnPoints = new List<Vector2>();
        pointIndexsToKeep.Sort();
        foreach (int index in pointIndexsToKeep)
        {
            returnPoints.Add(points[index]);
        }

        return returnPoints;
    }

    private static void DouglasPeuckerReduction(List<Vector2>
        points, Int32 firstPoint, Int32 lastPoint, Double tolerance,
        ref List<Int32> pointIndexsToKeep)
    {
        Double maxDistance = 0;
        Int32 indexFarthest = 0;

        // Both chord endpoints yield distance 0, so they never become the farthest point.
        for (Int32 index = firstPoint; index < lastPoint; index++)
        {
            Double distance = PerpendicularDistance
                (points[firstPoint], points[lastPoint], points[index]);
            if (distance > maxDistance)
            {
                maxDistance = distance;
                indexFarthest = index;
            }
        }

        // An index of 0 means no point exceeded the tolerance, which ends this branch.
        if (maxDistance > tolerance && indexFarthest != 0) 
        {
            //Add the largest point that exceeds the tolerance
            pointIndexsToKeep.Add(indexFarthest);

            DouglasPeuckerReduction(points, firstPoint,
                indexFarthest, tolerance, ref pointIndexsToKeep);
            DouglasPeuckerReduction(points, indexFarthest,
               lastPoint, tolerance, ref pointIndexsToKeep);
        }
    }

    /// <summary>
    /// The distance of a point from a line made from point1 and point2.
    /// </summary>
    /// <param name="Point1">First point of a line.</param>
    /// <param name="Point2">Last point of a line.</param>
    /// <param name="Point">The point to remove (or not)</param>
    /// <remarks>The line extends indefinitely and thus is not between Point1 and Point2.</remarks>
    private static double PerpendicularDistance(Vector2 Point1, Vector2 Point2, Vector2 Point)
    {
        // The shoelace formula gives the triangle's area; height is twice the area over the base.
        // For example, points (0,0), (4,0) and (2,3) give area 6, base 4 and height 3.
        double area = Math.Abs(.5 * (Point1.x * Point2.y + Point2.x *
        Point.y + Point.x * Point1.y - Point2.x * Point1.y - Point.x *
        Point2.y - Point1.x * Point.y));
        double bottom = Math.Sqrt(Math.Pow(Point1.x - Point2.x, 2) + Math.Pow(Point1.y - Point2.y, 2));
        double height = area / bottom * 2;

        return height;
    }
}
