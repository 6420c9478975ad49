/*
 * Shows the application version, prefixed with v, in this object's TextMesh Pro label once at
 * start.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class VersionLabel : MonoBehaviour
{
    void Start()
    {
        GetComponent<TextMeshProUGUI>().text = "v" + Application.version;
    }
}
