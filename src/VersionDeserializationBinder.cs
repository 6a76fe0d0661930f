/*
 * Finds each serialized type by its type name alone in the executing assembly, ignoring the
 * assembly name; an unknown name gives null.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class VersionDeserializationBinder : SerializationBinder
{
	public override Type BindToType(string assemblyName, string typeName)
	{
		return Assembly.GetExecutingAssembly().GetType(typeName);
	}
}
