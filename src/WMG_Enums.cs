/*
 * Static holder for a nested enum of eight label display options.
 */
using UnityEngine;

public static class WMG_Enums
{
	public enum labelTypes
	{
		None,
		Labels_Only,
		Labels_Percents,
		Labels_Values,
		Labels_Values_Percents,
		Values_Only,
		Percents_Only,
		Values_Percents
	}
}
