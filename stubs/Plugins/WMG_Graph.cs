// Stand-in for Graph Maker (WMG_Series, WMG_Node, WMG_Link): a series holds its point values;
// nodes and links are plain components.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
    public List<Vector2> pointValues = new List<Vector2>();
}

public class WMG_Node : MonoBehaviour { }

public class WMG_Link : MonoBehaviour { }
