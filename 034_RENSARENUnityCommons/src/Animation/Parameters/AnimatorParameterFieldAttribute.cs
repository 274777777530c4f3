/*
 * Marks a field with a list of allowed types, as a PropertyAttribute that an editor property
 * drawer can read.
 */
using System;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation.Parameters
{
	[AttributeUsage(AttributeTargets.Field)]
	public class AnimatorParameterFieldAttribute : PropertyAttribute
	{
		public Type[] AllowedTypes;

		public AnimatorParameterFieldAttribute(params Type[] allowedTypes)
		{
			AllowedTypes = allowedTypes;
		}
	}
}
