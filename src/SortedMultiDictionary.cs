/*
 * Maps each key to a list of values kept in key order, so one key can hold several values;
 * GetValues copies every list into one new list, ordered by key and then by insertion.
 */
using System.Collections.Generic;

/// <summary>
/// A sorted dictionary that supports multiple values with the same key.
/// </summary>
internal class SortedMultiDictionary<TKey, TValue>
{
   private SortedDictionary<TKey, List<TValue>> _data = new SortedDictionary<TKey, List<TValue>>();

   public SortedMultiDictionary()
	{}

   public List<TValue> Values
   {
	   get { return GetValues(); }
   }

   public void Add(TKey k, TValue v)
   {
	   List<TValue> list;

	   // TryGetValue leaves list null for a missing key, so the first value added under a key
	   // creates that key's list.
	   _data.TryGetValue(k, out list);
	   if (list == null)
	   {
		   list = new List<TValue> {v};
		   _data.Add(k, list);
	   }
	   else
	   {
		   list.Add(v);
	   }
   }

   public void Remove(TKey k, TValue v)
   {
	   List<TValue> list;

	   _data.TryGetValue(k, out list);
	   // Removing a key's last value leaves an empty list under the key, which then adds nothing
	   // to GetValues.
	   if (list != null)
		   list.Remove(v);
   }

   public List<TValue> GetValues()
   {
	   List<TValue> ret = new List<TValue>();

	   foreach (var pair in _data)
	   {
		   ret.AddRange(_data[pair.Key]);
	   }

	   return ret;
   }
}
