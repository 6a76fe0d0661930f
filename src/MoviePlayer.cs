/*
 * A movie clock: each Update moves position on by rate × deltaTime, capped at length, unless
 * seeking holds it still. GetSeek gives seconds or a fraction of length, so 5 of 20 gives 0.25.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class MoviePlayer : MonoBehaviour
{
	public float rate;
	
	public float length;
	
	public float position;
	
	public bool seeking;
	
	public virtual void SetSeeking(bool seek)
	{
		this.seeking = seek;
	}
	
	public virtual float GetSeek(bool normalised)
	{
		return normalised ? this.position / this.length : this.position;
	}
	
	public virtual void Update()
	{
		if (!this.seeking)
		{
			this.position = Mathf.Min(this.position + this.rate * Time.deltaTime, this.length);
		}
	}
}
