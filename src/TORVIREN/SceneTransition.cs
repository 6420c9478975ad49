/*
 * Lists the scene transition styles as named integer values, with no logic of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TORVIREN
{
	public enum SceneTransition
	{
		/// <summary>
		/// Starting at 1 numbers the rest in order, so VERTICAL_SHUTTER_TRANSITION is 6.
		/// </summary>
		VERTICAL_SLIDE_UP = 1,
		VERTICAL_SLIDE_DOWN,
		HORIZONTAL_SLIDE_LEFT,
		HORIZONTAL_SLIDE_RIGHT,
		COVER_SLIDE_UP,
		VERTICAL_SHUTTER_TRANSITION,
		/// <summary>
		/// Zero makes NONE the default value of any unset SceneTransition field.
		/// </summary>
		NONE = 0
	}
}
