/*
 * When a menu opens or closes this element, it waits a configured delay and then fires the
 * Animator trigger "OnOpen" or "OnClose". Awake caches the Animator that the delayed coroutine
 * uses.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections;

namespace Shape.API
{
    [RequireComponent(typeof(Animator))]
    public sealed class AnimatorMenuEventHandler : MonoBehaviour, IMenuElement
    {
        // Editor.
        [SerializeField, MinValue(0f)] private float openDelay = default;
        [SerializeField, MinValue(0f)] private float closeDelay = default;
        /// <summary>
        /// Only returned from OnClose for the caller; nothing here waits on it.
        /// </summary>
        [SerializeField, MinValue(0f)] private float animationTime = default;

        private Animator anim;

        float IMenuElement.OnClose()
        {
            // Coroutines can't start on an inactive object, so the close is skipped and reports
            // zero time.
            if (!gameObject.activeInHierarchy) {
                Debug.LogWarning("Couldn't start coroutine OnClose");
                return 0f;
            }

            StartCoroutine(DelayTrigger(closeDelay, "OnClose"));
            return animationTime;
        }
        void IMenuElement.OnOpen()
        {
            if (!gameObject.activeInHierarchy) {
                Debug.LogWarning("Couldn't start coroutine OnOpen");
                return;
            }

            Debug.Log("OnOpen");
            StartCoroutine(DelayTrigger(openDelay, "OnOpen"));
        }

        private void Awake()
        {
            anim = GetComponent<Animator>();
        }
        /// <summary>
        /// The trigger string must match an Animator parameter name.
        /// </summary>
        private IEnumerator DelayTrigger(float delay, string trigger)
        {
            yield return new WaitForSeconds(delay);

            anim.SetTrigger(trigger);
        }
    }
}
