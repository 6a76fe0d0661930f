/*
 * ShowHistory activates the GameObject of the assigned history panel. Nothing here hides it again,
 * and Start and Update are empty.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class HistoryShower : MonoBehaviour
{
	public GameObject historyPanel;
	
	public virtual void ShowHistory()
	{
		this.historyPanel.transform.gameObject.SetActive(true);
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
