/*
 * Fades the AudioSource on the same object linearly to silence. StartFade records the current
 * volume and an end time, and each Update sets the volume to start × time left ÷ fade length; at
 * the halfway point a volume of 1.0 gives 0.5.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class AudioFader : MonoBehaviour
{
	public float startVolume;
	
	public float fadeEnd;
	
	public float fadeTime;
	
	public virtual void StartFade(float seconds)
	{
		this.startVolume = ((AudioSource) this.GetComponent(typeof(AudioSource))).volume;
		this.fadeEnd = Time.time + seconds;
		this.fadeTime = seconds;
	}
	
	public virtual void Update()
	{
		if (this.fadeTime > 0)
		{
			((AudioSource) this.GetComponent(typeof(AudioSource))).volume = this.startVolume * Mathf.Max(this.fadeEnd - Time.time, 0f) / this.fadeTime;
		}
	}
}
