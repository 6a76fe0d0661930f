/*
 * Holds the chat's container, controls, waiting flag, state text and timer, with firstTime true
 * from construction. ReloadAddText rebuilds one line as a new Text child of the container, with
 * the given text and colour.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[global::System.Serializable]
public class ChatBox : MonoBehaviour
{
	public GameObject myChatContainer;
	
	public Button myChatButton;
	
	public InputField myInputField;
	
	public bool waitingForResponse;
	
	public string state;
	
	public bool firstTime;
	
	public float waitTilTime;
	
	public ChatBox()
	{
		this.firstTime = true;
	}
	
	public virtual void ReloadAddText(string line, Color clr)
	{
		GameObject lineObject = new GameObject(line, typeof(RectTransform), typeof(Text));
		lineObject.transform.SetParent(this.myChatContainer.transform);
		Text text = ((Text) lineObject.GetComponent(typeof(Text)));
		text.text = line;
		text.color = clr;
	}
}
