/*
 * Deactivates its own game object in Awake, hiding it from first load.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class XCover : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}
