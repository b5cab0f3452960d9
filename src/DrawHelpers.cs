/*
 * Turns one recorded stroke into a scene object: a disc for a single point and a polyline
 * otherwise, using brush-specific prefabs held on the singleton. A static counter gives each
 * spawned element the next sorting order, so later strokes render above earlier ones; callers
 * reset it before replaying a drawing.
 */
using UnityEngine;
using static DrawModule;
using Shapes;
using static GlobalVars;

public class DrawHelpers : MonoBehaviour
{
    #region Singleton construct

    /// <summary>
    /// The static spawn methods read their prefabs through this, so Awake must have run before any
    /// stroke is spawned.
    /// </summary>
    public static DrawHelpers Instance;

    private void Awake()
    {
        Instance = this;
    }

    #endregion

    public GameObject Line;
    public GameObject Disc;

    public GameObject ThickLine;
    public GameObject ThickDisc;
    public GameObject ThinLine;
    public GameObject ThinDisc;

    /// <summary>
    /// Shared by all spawns; for example, after Reset(short.MinValue) three strokes get -32768,
    /// -32767 and -32766.
    /// </summary>
    static int strokeCount = 0;
    public static void Reset(int startVal)
    {
        strokeCount = startVal;
    }

    public static GameObject SpawnDrawElement(LineInformation lineInfo, PlayerColor drawerColor, Transform container)
    {
        // A point array of any other length, including an empty one, takes the polyline path.
        if (lineInfo.Points.Length == 1)
        {
            GameObject obj = Instantiate(ReturnDisc(lineInfo.Brush));
            // The world position is set before parenting, and SetParent keeps world position by
            // default, so only the local z is flattened to zero afterwards.
            obj.transform.position = new Vector3(lineInfo.Points[0].x, lineInfo.Points[0].y, 0f);
            obj.transform.SetParent(container);
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0f);
            obj.GetComponent<Disc>().Color = GetCorrectColor(drawerColor, lineInfo.Tone, lineInfo.Color, ColorExt.FromHex(lineInfo.RGBColor));
            obj.GetComponent<Disc>().SortingOrder = strokeCount;
            strokeCount++;
            return obj;
        }
        GameObject resObj = Instantiate(ReturnLine(lineInfo.Brush));
        resObj.transform.SetParent(container);
        Polyline poly = resObj.GetComponent<Polyline>();
        poly.Color = GetCorrectColor(drawerColor, lineInfo.Tone, lineInfo.Color, ColorExt.FromHex(lineInfo.RGBColor));
        resObj.transform.localPosition = new Vector3(resObj.transform.localPosition.x, resObj.transform.localPosition.y, 0f);
        poly.SetPoints(lineInfo.Points);
        poly.SortingOrder = strokeCount;
        strokeCount++;
        return resObj;
    }

    public static GameObject ReturnLine(DrawBrush b)
    {
        switch (b)
        {
            case DrawBrush.Thick:
                return Instance.ThickLine;
            case DrawBrush.Thin:
                return Instance.ThinLine;
            // Any brush other than Thick or Thin uses the default prefab.
            default:
                return Instance.Line;
        }
    }

    public static GameObject ReturnDisc(DrawBrush b)
    {
        switch (b)
        {
            case DrawBrush.Thick:
                return Instance.ThickDisc;
            case DrawBrush.Thin:
                return Instance.ThinDisc;
            default:
                return Instance.Disc;
        }
    }
}
