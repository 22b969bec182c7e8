/*
 * Two inspector-assignable events that can be fired from this component's context menu for ad hoc
 * debugging.
 */
using UnityEngine;
using UnityEngine.Events;

public class _Debug : SingletonBehaviour<_Debug>
{
	public UnityEvent debug1Event;
	public UnityEvent debug2Event;

	// Use this for initialization
	void Start()
	{	

	}


	[ContextMenu("Debug1")]
	public void DebugProcess()
	{
		// An unassigned event is skipped rather than invoked.
		if(debug1Event != null) debug1Event.Invoke();
	}

	[ContextMenu("Debug2")]
	public void DebugProcess1()
	{
		if (debug2Event != null) debug2Event.Invoke();
	}
}
