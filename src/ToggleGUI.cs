/*
 * Toggle shows the assigned object if it is hidden and hides it if it is shown.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class ToggleGUI : MonoBehaviour
{
	public GameObject obj;
	
	public Material flippedMaterial;
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
	
	public virtual void Toggle()
	{
		// This checks activeInHierarchy, so under an inactive parent the object is set active even
		// if it already was.
		if (this.obj.activeInHierarchy)
		{
			this.obj.SetActive(false);
		}
		else
		{
			this.obj.SetActive(true);
		}
	}
}
