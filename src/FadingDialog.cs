using System.Collections;
using UnityEngine;

public class FadingDialog : MonoBehaviour
{
    // Moves the group's alpha from one value to the other over that many seconds.
    public IEnumerator FadeCanvas(CanvasGroup canvasGroup, float start, float end, float duration)
    {
        float timer = 0f;
        while (timer < duration)
        {
            canvasGroup.alpha = Mathf.Lerp(start, end, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }
        canvasGroup.alpha = end;
    }
}
