// Not a vendor product: shared by the vendor SDK stand-ins in stubs/Unity. A native SDK answers on a
// later frame; Later queues such answers, and calls keeps (and prints) one line for each SDK call the game made.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SdkPump : MonoBehaviour
{
	public static List<string> calls = new List<string>();
	internal static List<Action> _queue = new List<Action>();
	static SdkPump _pump;

	public static void Call(string name, params object[] args)
	{
		string call = args.Length == 0 ? name : name + " " + string.Join(",", args);
		calls.Add(call);
		Engine.Print("[SDK] " + call);
	}

	public static void Later(Action answer)
	{
		_queue.Add(answer);
		if (_pump == null) {
			GameObject go = new GameObject("__SdkPump");
			DontDestroyOnLoad(go);
			_pump = go.AddComponent<SdkPump>();
		}
	}

	void Update()
	{
		Action[] now = _queue.ToArray();
		_queue.Clear();
		foreach (Action a in now) a();
	}
}
