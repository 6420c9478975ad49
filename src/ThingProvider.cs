/*
 * Builds a name-to-object table from the inspector list on Awake and serves lookups from it; Find
 * returns null for an unknown name and Get throws instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ThingProvider<T> : MonoBehaviour where T : UnityEngine.Object
{
	public List<T> things;
	protected Dictionary<string, T> things_dict;
	
	void Awake()
	{
		things_dict = new Dictionary<string, T>();
		
		foreach (T thing in things)
		{
			// Objects sharing a name collapse to one entry, the later in the list winning.
			things_dict[thing.name] = thing;
		}
	}
	
	public T Get(string name)
	{
		T thing = Find(name);
		if (thing != null)
		{
			return thing;
		}
		throw new KeyNotFoundException();
	}
	
	/// <summary>
	/// Relies on Awake having built the table.
	/// </summary>
	public T Find(string name)
	{
		if (things_dict.ContainsKey(name))
		{
			return things_dict[name];
		}
		return null;
	}
}
