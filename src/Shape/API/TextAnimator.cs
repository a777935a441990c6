/*
 * Shows new text and fires the Animator trigger named after the animation type, so the controller
 * needs triggers called HorizontalSplit and Bounce.
 */
using TMPro;
using UnityEngine;

namespace Shape.API
{
    /// <summary>
    /// Names the Animator trigger that plays each animation.
    /// </summary>
    public enum TextAnimationType { HorizontalSplit, Bounce }

    [RequireComponent(typeof(TextMeshProUGUI)), RequireComponent(typeof(Animator))]
    public class TextAnimator : MonoBehaviour
    {
        public void ChangeText(string text, TextAnimationType type)
        {
            GetComponent<TextMeshProUGUI>().text = text;
            GetComponent<Animator>().SetTrigger(type.ToString());
        }
    }
}
