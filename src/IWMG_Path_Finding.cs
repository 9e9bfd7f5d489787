/* IWMG_Path_Finding
 . Interface for the WMG path finding classes to implement.
*/

using System.Collections.Generic;

public interface IWMG_Path_Finding {
	
	/// <summary>
	/// Both methods return the path as links between nodes, not as nodes.
	/// </summary>
	List<WMG_Link> FindShortestPathBetweenNodes(WMG_Node fromNode, WMG_Node toNode);
	List<WMG_Link> FindShortestPathBetweenNodesWeighted(WMG_Node fromNode, WMG_Node toNode, bool includeRadii);
}
