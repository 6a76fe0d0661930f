/*
 * Deactivates its own GameObject in the first Update after the canvas renderer's alpha reads
 * exactly 0.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class TurnOffWhenInvisible : MonoBehaviour
{
	private CanvasRenderer cr;
	
	public virtual void Start()
	{
		this.cr = ((CanvasRenderer) this.GetComponent(typeof(CanvasRenderer)));
	}
	
	public virtual void Update()
	{
		if (this.cr.GetColor().a == 0)
		{
			this.gameObject.SetActive(false);
		}
	}
}
