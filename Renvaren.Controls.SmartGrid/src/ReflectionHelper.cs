/*
 * Resolves a type in the Renvaren.Controls.SmartGrid namespace from its short name and calls one
 * of its static methods by reflection, returning null if the type or method is not found.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Renvaren.Controls.SmartGrid
{
	internal class ReflectionHelper
	{
		internal static System.Type GetType(string name)
		{
			// Without an assembly name, Type.GetType searches only the calling assembly and
			// mscorlib.
			return System.Type.GetType("Renvaren.Controls.SmartGrid." + name);
		}

		internal static object InvokeStaticMethod(string typeName, string methodName, object[] parameters)
		{
			Type t = GetType(typeName);
			if (t == null)
				return null;
			MethodInfo method = t.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				return method.Invoke(null, parameters);
			return null;
		}
	}
}
