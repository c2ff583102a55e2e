// Stand-ins for the attributes of UnityEngine that the game's scripts carry. Engine.cs reads RequireComponent,
// SerializeField and HideInInspector.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type _type;

		public RequireComponent(Type requiredComponent)
		{
			_type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TooltipAttribute : PropertyAttribute
	{
		/// <summary>
		/// The tooltip text is dropped in this stub, unlike Unity, which keeps it in the
		/// attribute's tooltip field.
		/// </summary>
		public TooltipAttribute(string tooltip)
		{
		}
	}
}
