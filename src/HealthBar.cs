/*
 * Sets a UI Image's fill amount from a fraction, finding the Image on first use by searching for
 * the "FillImage" tag.
 */
using UnityEngine;
using UnityEngine.UI;


public class HealthBar : MonoBehaviour
{
    [SerializeField]
    Image FillImage;

    public void SetFillPercentage(float fill)
    {
        // Clamps the input to 0..1, so 1.3 fills fully and -0.2 empties.
        float clampedFill = Mathf.Clamp01(fill);

        if (FillImage == null)
        {
            // The found Image is cached in the field, so the search repeats only until one is
            // found.
            FillImage = GetMyFillImage(transform);
        }

        if (FillImage!=null)
        {
            FillImage.fillAmount = clampedFill;
        }
        else
        {
           print("the healthbar on " + transform.parent + " has a broken healthbar prefab");
        }
    }

    /// <summary>
    /// Searches depth-first, starting at baseTransform itself, and returns the Image of the first
    /// tagged transform, or null when none matches.
    /// </summary>
    Image GetMyFillImage(Transform baseTransform)
    {
        Image fillImage = null;
        if (baseTransform.tag == "FillImage")
            fillImage = baseTransform.GetComponent<Image>();
        else
        {
            foreach (Transform child in baseTransform)
            {
                fillImage = GetMyFillImage(child);
                if (fillImage != null)
                    return fillImage;
            }
        }
        return fillImage;
    }
}
