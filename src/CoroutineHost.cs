/*
 * An empty component that offers only MonoBehaviour's members, such as StartCoroutine.
 */
using UnityEngine;

public class CoroutineHost : MonoBehaviour {}
