/*
 * Pointer down, enter and click reach only those registered listeners that a fresh raycast at the
 * pointer position hits, while up and exit go to every listener wherever the pointer is. Unity UI
 * events are forwarded through ExecuteEvents with the matching handler interface, and touch kit
 * events through SendMessage by method name. Listeners must be added after spawning and cleared
 * before reuse, since the list is never pruned.
 */
using Lean;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// with careful spawning and despawning, this captures the canvas's
// pointer down/up and forwards them to the registered listeners
// useful for cutting through the prob layer's hits
// also supports pptouchkit pointer events
public class TapCapturer : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
	/// <summary>
	/// Order of registration sets the order of broadcast; an object added twice receives each
	/// broadcast twice.
	/// </summary>
	List<GameObject> listeners = new List<GameObject>();

	void Start()
	{
		// Adds this object to the touch kit's own listener list.
		PPTouchKit.listeners.Add(gameObject);
	}
	
	public void AddListener(GameObject go)
	{
		listeners.Add(go);
	}

	public void AddListener<T>(T mb) where T: MonoBehaviour
	{
		AddListener(mb.gameObject);
	}

	public void ClearListeners()
	{
		listeners.Clear();
	}

	public void OnPointerUp(PointerEventData e)
	{
		// Up and exit are broadcast, so a listener still gets them when the pointer was released
		// away from it.
		ForwardPointerEvent<IPointerExitHandler>(e, ExecuteEvents.pointerExitHandler, true);
		ForwardPointerEvent<IPointerUpHandler>(e, ExecuteEvents.pointerUpHandler, true);
	}

	public void PPOnPointerUp(TKTouch touch)
	{
		ForwardPointerEvent("PPOnPointerExit", touch, true);
		ForwardPointerEvent("PPOnPointerUp", touch, true);
	}

	public void OnPointerDown(PointerEventData e)
	{
		ForwardPointerEvent<IPointerEnterHandler>(e, ExecuteEvents.pointerEnterHandler, false);
		ForwardPointerEvent<IPointerDownHandler>(e, ExecuteEvents.pointerDownHandler, false);
	}

	public void PPOnPointerDown(TKTouch touch)
	{
		ForwardPointerEvent("PPOnPointerEnter", touch, false);
		ForwardPointerEvent("PPOnPointerDown", touch, false);
	}

	public void OnPointerClick(PointerEventData e)
	{
		ForwardPointerEvent<IPointerEnterHandler>(e, ExecuteEvents.pointerEnterHandler, false);
		ForwardPointerEvent<IPointerClickHandler>(e, ExecuteEvents.pointerClickHandler, false);
	}

	void ForwardPointerEvent<T> (PointerEventData pe, ExecuteEvents.EventFunction<T> ev, bool to_everyone = false)
	where T: IEventSystemHandler
	{
		if (to_everyone)
		{
			for (int ii = 0; ii < listeners.Count; ii++)
			{
				// Destroyed listeners are skipped, as in the touch kit version.
				if (listeners[ii] == null)
				{
					continue;
				}

				ExecuteEvents.Execute(listeners[ii].gameObject, pe, ev);
			}
			return;
		}

		// RaycastAll fills every UI hit at the pointer; the 5 is only the list's starting
		// capacity.
		List<RaycastResult> results = new List<RaycastResult>(5);
		EventSystem.current.RaycastAll(pe, results);
		
		for (int ii = 0; ii < results.Count; ii++)
		{
			GameObject hit = results[ii].gameObject;
			
			if (listeners.Contains(hit))
			{
				// Skipping the capturer itself stops it from re-executing the event on itself,
				// which would call this handler again and forward without end.
				if(hit == gameObject)
				{
					continue;
				}
				
				ExecuteEvents.Execute(hit, pe, ev);
			}
		}
	}
	
	void ForwardPointerEvent(string evt, TKTouch touch, bool to_everyone = false)
	{
		if (to_everyone)
		{
			for (int ii = 0; ii < listeners.Count; ii++)
			{
				// Destroyed listeners compare equal to null in Unity and are skipped rather than
				// messaged.
				if (listeners[ii] == null)
				{
					continue;
				}

				listeners[ii].SendMessage(evt, touch, SendMessageOptions.DontRequireReceiver);
			}
			return;	
		}

		// The touch kit gives only a position, so a bare PointerEventData is built around it to
		// raycast with.
		PointerEventData ped = new PointerEventData(EventSystem.current);
		ped.position = touch.position;

		List<RaycastResult> results = new List<RaycastResult>(5);
		EventSystem.current.RaycastAll(ped, results);
		
		for (int ii = 0; ii < results.Count; ii++)
		{
			GameObject hit = results[ii].gameObject;
			
			if (listeners.Contains(hit))
			{
				if (hit == gameObject)
				{
					continue;
				}
				
				// DontRequireReceiver lets a listener lack the method without raising an error.
				hit.SendMessage(evt, touch, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
