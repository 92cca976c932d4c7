using System;
using System.Reflection;

namespace CalvaZo
{
	/// <summary>
	/// Creates an object of a type named in settings, so a library can create a class of an
	/// assembly it does not reference.
	/// </summary>
	public class GenericFactory
	{
		/// <summary>
		/// Loads settings.Assembly (when given) and creates settings.Type with its parameterless
		/// constructor. Throws when the assembly or the type can't be found.
		/// </summary>
		public static object Create(ObjectTypeSettings settings)
		{
			Type type;
			if (settings.Assembly == null)
			{
				type = Type.GetType(settings.Type, true);
			}
			else
			{
				type = Assembly.Load(settings.Assembly).GetType(settings.Type, true);
			}
			return Activator.CreateInstance(type);
		}
	}
}
