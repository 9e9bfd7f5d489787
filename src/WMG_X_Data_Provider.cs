/*
 * Holds public test values, a label, an id, vectors and a vector list as serializable data, with
 * no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class WMG_X_Data_Provider : MonoBehaviour
{
	public float TestProperty { get; set; }

	public Vector2 TestPropertyWithFields { get; set; }

	public float dataField;

	public string labelField;

	public string idField;

	public Vector2 vec1;

	public Vector2 vec2;

	public Vector2 vec3;

	public List<Vector2> vector2List;
}
