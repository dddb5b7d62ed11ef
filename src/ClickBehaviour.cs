/*
 * Sends the clickFunction message to clickObject and its children when PerformClick is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBehaviour : MonoBehaviour 
{
	public GameObject clickObject;
	public string clickFunction = "Click";
	
	void Start () 
	{
		
	}
	
	public void PerformClick()
	{
		clickObject.BroadcastMessage(clickFunction);
	}
	
	void Update () 
	{
		
	}
}
