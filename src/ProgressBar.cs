using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// A bar filled by a fraction from 0 to 1. The optional label shows the value the fraction stands
/// for between min_value and max_value, out of max_value, e.g. "3/5".
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public float min_value = 0f;
    public float max_value = 1f;

    public Image fill;
    public TextMeshProUGUI value_text;

    public void SetProgress(float progress)
    {
        fill.fillAmount = progress;

        if (value_text != null)
        {
            int value = Mathf.RoundToInt(Mathf.Lerp(min_value, max_value, progress));
            value_text.text = value + "/" + Mathf.RoundToInt(max_value);
        }
    }
}
