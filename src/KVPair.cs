/*
 * Serializable key/value pair with public fields, plus non-generic subclasses that fix the types
 * to int/int and string/float.
 */
using UnityEngine;
using System;

[Serializable]
public class KVPair<K, V> {
	public K key;
	public V value;

	public KVPair(K k, V v) {
		key = k;
		value = v;
	}
}

[Serializable]
public class ProgressPair : KVPair<int, int> {
	public ProgressPair(int k, int v) : base(k, v) {
		
	}
}

[Serializable]
public class StringFloatPair : KVPair<string, float> {
	public StringFloatPair(string k, float v) : base(k, v) {
		
	}
}
