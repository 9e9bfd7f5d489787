/*
 * An empty PropertyAttribute, used as the [ReadOnly] marker on serialized fields.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute { }
