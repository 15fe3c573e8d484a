// Stand-in for Graph Maker (the global WMG_* graph classes): graphs, axes and series hold their values, labels and titles; nothing is drawn, so no point node is ever made.
using System.Collections.Generic;
using UnityEngine;

public class WMG_GUI_Functions : MonoBehaviour
{
}

public class WMG_Graph_Manager : WMG_GUI_Functions
{
}

public class WMG_Node : WMG_GUI_Functions
{
}

public class WMG_Axis : WMG_GUI_Functions
{
    public string AxisTitleString;
}

public class WMG_Graph_Tooltip : WMG_GUI_Functions
{
    public delegate string TooltipLabeler(WMG_Series series, WMG_Node node);

    public TooltipLabeler tooltipLabeler;
}

public class WMG_Axis_Graph : WMG_Graph_Manager
{
    public WMG_Axis xAxis;
    public WMG_Axis yAxis;
    public WMG_Graph_Tooltip theTooltip;
    public GameObject graphAreaBoundsParent;
    public bool tooltipDisplaySeriesName = true;

    public void Init()
    {
    }
}

public class WMG_Pie_Graph : WMG_Graph_Manager
{
    public WMG_List<float> sliceValues = new WMG_List<float>();
    public WMG_List<string> sliceLabels = new WMG_List<string>();

    public void Init()
    {
    }
}

public class WMG_Series : WMG_GUI_Functions
{
    public delegate void PointSpriteUpdatedH(WMG_Series aSeries, GameObject aPoint, int pointIndex);

    // Raised when a point's node is drawn: never here.
    public event PointSpriteUpdatedH PointSpriteUpdated;

    public WMG_Axis_Graph theGraph;
    public string seriesName;
    public WMG_List<Vector2> pointValues = new WMG_List<Vector2>();
    private readonly List<GameObject> _points = new List<GameObject>();

    public List<GameObject> getPoints()
    {
        return _points;
    }

    public Vector2 getNodeValue(WMG_Node aNode)
    {
        return pointValues[_points.IndexOf(aNode.gameObject)];
    }
}

public class WMG_List<T>
{
    private readonly List<T> _list = new List<T>();

    public int Count
    {
        get { return _list.Count; }
    }

    public T this[int index]
    {
        get { return _list[index]; }
        set { _list[index] = value; }
    }

    public void SetList(IEnumerable<T> collection)
    {
        _list.Clear();
        _list.AddRange(collection);
    }

    public void Clear()
    {
        _list.Clear();
    }
}
