// Stand-in for the Shapes renderer (a plain stand-in: nothing is drawn): the shapes' data only.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Shapes
{
    public class ShapeRenderer : MonoBehaviour
    {
        [field: SerializeField] public Color Color { get; set; } = Color.white;
        [field: SerializeField] public int SortingOrder { get; set; }
    }

    public struct PolylinePoint
    {
        public Vector3 point;
        public PolylinePoint(Vector3 point) => this.point = point;
    }

    public class Polyline : ShapeRenderer
    {
        public List<PolylinePoint> points = new List<PolylinePoint>();
        public void AddPoint(Vector3 position) => points.Add(new PolylinePoint(position));
        public void SetPoints(IEnumerable<Vector2> newPoints) => points = newPoints.Select(p => new PolylinePoint(p)).ToList();
    }

    /// <summary>
    /// Disc keeps only color and sorting order here; Shapes' Disc also has radius and thickness.
    /// </summary>
    public class Disc : ShapeRenderer { }
}
