/*
 * Slides this UI element vertically with LeanTween over 0.1 s: touch moves it to from, and Out
 * moves it to to.
 */
using UnityEngine;

public class hand : MonoBehaviour
{
    [SerializeField] private float from;
    [SerializeField] private float to;

    public void touch()
    {
        LeanTween.moveY(GetComponent<RectTransform>(), from, 0.1f);
    }
    public void Out()
    {
        LeanTween.moveY(GetComponent<RectTransform>(), to, 0.1f);
    } 
}
