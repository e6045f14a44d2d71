/*
 * Marker attribute with no data, allowed once per field and inherited.
 */
using System;
using UnityEngine;

namespace UnityEngine {
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class NotReorderableAttribute: PropertyAttribute {}
}
