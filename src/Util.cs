using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Small helpers shared by the game's model and views.
/// </summary>
public static class Util {
	static Random random = new Random();

	/// <summary>
	/// Wraps v into [min, max], max included: Wrap(2, 0, 1) gives 0 and Wrap(-1, 0, 1) gives 1.
	/// </summary>
	public static int Wrap(int v, int min, int max) {
		int range = max - min + 1;
		return ((v - min) % range + range) % range + min;
	}

	public static T Choose<T>(List<T> list) {
		return list[random.Next(list.Count)];
	}

	/// <summary>
	/// The last element, or the default value for an empty list.
	/// </summary>
	public static T GetLast<T>(this List<T> list) {
		return list.Count > 0 ? list[list.Count - 1] : default(T);
	}

	public static void RemoveLast<T>(this List<T> list) {
		list.RemoveAt(list.Count - 1);
	}

	public static void Shuffle<T>(this List<T> list, Random generator) {
		for (int i = list.Count - 1; i > 0; i--) {
			int j = generator.Next(i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}

	public static void Shuffle<T>(this List<T> list) {
		list.Shuffle(random);
	}

	/// <summary>
	/// Comma-joined with no brackets, e.g. "1,2,3".
	/// </summary>
	public static string ListToString<T>(List<T> list) {
		return string.Join(",", list.Select(item => item.ToString()).ToArray());
	}

	/// <summary>
	/// Calls every handler of a delegate whose last parameter is a completion Action, with args and
	/// that Action, and calls on_complete once all of them have called back.
	/// </summary>
	public static void OnAllComplete(Delegate handlers, object[] args, Action on_complete) {
		Delegate[] list = handlers != null ? handlers.GetInvocationList() : new Delegate[0];
		if (list.Length == 0) {
			on_complete();
			return;
		}
		int num_outstanding = list.Length;
		Action on_one_complete = () => {
			num_outstanding--;
			if (num_outstanding == 0) {
				on_complete();
			}
		};
		foreach (Delegate handler in list) {
			handler.DynamicInvoke(args.Concat(new object[] { on_one_complete }).ToArray());
		}
	}

	public static void CallIfNotNull(Delegate f, params object[] args) {
		if (f != null) {
			f.DynamicInvoke(args);
		}
	}

	public static void CallIfNotNull(this Action f) {
		if (f != null) {
			f();
		}
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC.
	/// </summary>
	public static double ToUnixEpoch(this DateTime time) {
		return (time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	public static T[] EnumToArray<T>() {
		return (T[])Enum.GetValues(typeof(T));
	}
}
