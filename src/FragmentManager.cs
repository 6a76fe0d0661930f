/*
 * RefreshContent shows fragment i only when plotFlags[i] is 1, so flags {1,0,1,0,0} show fragments
 * 0 and 2. It reads one flag per fragment, so there must be at least as many flags as fragments.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class FragmentManager : MonoBehaviour
{
	public NewUIDatabase myDB;
	
	public GameObject[] fragments;
	
	public virtual void RefreshContent()
	{
		for (int i = 0; i < this.fragments.Length; i++)
		{
			this.fragments[i].SetActive(this.myDB.plotFlags[i] == 1);
		}
	}
}
