/*
 * Gives the path held in the EXTERNAL_STORAGE environment variable, or null where that variable is
 * unset.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class AndroidPermissions : MonoBehaviour
{
	public virtual string ExternalDirectory()
	{
		return Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
	}
}
