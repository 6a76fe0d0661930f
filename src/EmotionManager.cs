/*
 * DuckAudio sets each listed sound's AudioSource to a quarter of that SoundMemory's initialVolume,
 * so 0.8 becomes 0.2. It does this in one step, with no fade.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class EmotionManager : MonoBehaviour
{
	public SoundMemory[] mySounds;
	
	public virtual void DuckAudio()
	{
		foreach (SoundMemory sound in this.mySounds)
		{
			((AudioSource) sound.GetComponent(typeof(AudioSource))).volume = sound.initialVolume / 4;
		}
	}
}
