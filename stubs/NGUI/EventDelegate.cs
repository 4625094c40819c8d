// Stand-in for NGUI's EventDelegate: a script and the name of its method, called when a widget's event fires (as the scene wires it).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		if (target != null) target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (var d in list.ToArray()) d.Execute();
	}
}
