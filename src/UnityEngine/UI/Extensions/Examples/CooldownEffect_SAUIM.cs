/*
 * Drives a soft mask cutoff from a cooldown button's progress every frame.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    [RequireComponent(typeof(SoftMaskScript))]
    public class CooldownEffect_SAUIM : MonoBehaviour
    {
        public CooldownButton cooldown;
        private SoftMaskScript sauim;
        void Start()
        {
            if (cooldown == null)
            {
                Debug.LogError("Missing Cooldown Button assignment");
            }
            
            sauim = GetComponent<SoftMaskScript>();
        }

        void Update()
        {
            // Lerp clamps its factor, so the cutoff is the elapsed-to-timeout ratio kept within 0
            // to 1; 1.5 of 3 seconds gives 0.5.
            sauim.CutOff = Mathf.Lerp(0, 1, cooldown.CooldownTimeElapsed / cooldown.CooldownTimeout);
        }
    }
}
