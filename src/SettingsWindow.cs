/*
 * Keeps the subtitle and glare settings in step between the database and two toggles. It turns the
 * film effect off while glare is on.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class SettingsWindow : MonoBehaviour
{
	public NewUIDatabase myDB;
	
	public Toggle mytoggle;
	
	public Toggle glareToggle;
	
	public FilmEffect filmEffect;
	
	public bool alreadyRefreshedThisFrame;
	
	public virtual void Start()
	{
	}
	
	public virtual void OnEnable()
	{
		this.RefreshSettings();
	}
	
	public virtual void Update()
	{
		this.alreadyRefreshedThisFrame = false;
	}
	
	public virtual void ChangeSubsOption()
	{
		this.myDB.subtitlesEnabled = this.mytoggle.isOn;
	}
	
	public virtual void RefreshSettings()
	{
		// At most one refresh runs between Update calls, because Update clears the flag. Both
		// OnEnable and SaveLoad.Refresh can call this method.
		if (this.alreadyRefreshedThisFrame)
		{
			return;
		}
		this.alreadyRefreshedThisFrame = true;
		this.mytoggle.isOn = this.myDB.subtitlesEnabled;
		this.glareToggle.isOn = this.myDB.glareEnabled;
		this.UpdateSettings();
	}
	
	public virtual void ChangeGlareoption()
	{
		this.myDB.glareEnabled = this.glareToggle.isOn;
		this.UpdateSettings();
	}
	
	public virtual void UpdateSettings()
	{
		// The logic is inverted: glare on disables the film effect, and glare off enables it.
		if (this.glareToggle.isOn)
		{
			this.filmEffect.enabled = false;
		}
		else
		{
			this.filmEffect.enabled = true;
		}
	}
}
