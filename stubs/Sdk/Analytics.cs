// Stand-in for the analytics SDK (LANRIDORFlurry): the service cannot be reached, so each event
// is logged.
using UnityEngine;

public class LANRIDORFlurry
{
	public static readonly LANRIDORFlurry Instance = new LANRIDORFlurry();

	public void pSetEventStr(string eventName)
	{
		Debug.Log("Event: " + eventName);
	}

	public void pSetEventKeyVal(string key, string value)
	{
		Debug.Log("Event: " + key + " = " + value);
	}
}
