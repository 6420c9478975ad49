/*
 * Base class for the states StateMachine builds; its empty virtual hooks for pointer and 2D
 * physics events let a subclass override only the events it handles.
 */
using Lean;
using UnityEngine;
using DG.Tweening;

public abstract class State : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
			
	}

	#region pp plugin

	public virtual void PPOnPointerDown(TKTouch touch)
	{

	}

	public virtual void PPOnPointerDrag()
	{
		
	}

	public virtual void PPOnPointerUp(TKTouch touch)
	{

	}
	
	public virtual void PPOnPointerClick(TKTouch touch)
	{

	}

	#endregion

	#region physics
	public virtual void OnCollisionEnter2D(Collision2D coll)
	{

	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{

	}

	public virtual void OnTriggerStay2D (Collider2D coll) 
	{

	}
	#endregion
}
