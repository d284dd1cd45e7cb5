/*
 * Eases an Image's fill toward targetFill each frame, moving at most fillSpeed times the frame
 * time per frame via MMMaths.Approach.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class ImageFillController : MonoBehaviour
{
    public Image img;
    float targetFill = 0;
    float fillSpeed = 15;
    // Update is called once per frame
    void Update()
    {
        if(img)
        {
            img.fillAmount = MMMaths.Approach(img.fillAmount, targetFill, Time.deltaTime * fillSpeed);
        }
    }

    /// <summary>
    /// Jumps straight to the clamped amount, while setTargetFill only moves the goal and lets
    /// Update ease toward it.
    /// </summary>
    public void setFill(float amountIn)
    {
        targetFill = amountIn;
        img.fillAmount = Mathf.Clamp01(amountIn);
    }

    public void setTargetFill(float amountIn)
    {
        targetFill = amountIn;
    }
}
