/*
 * Copies the text typed in an input field into a radial slider, either as its value or as its
 * angle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class UpdateRadialValue : MonoBehaviour
    {
        public InputField input;
        public RadialSlider slider;

        void Start()
        {

        }

        public void UpdateSliderValue()
        {
            float val;
            // A failed parse leaves val at 0, so text that is not a number sets the value to zero.
            float.TryParse(input.text, out val);
            slider.Value = val;

        }

        public void UpdateSliderAndle()
        {
            int val;
            // Integer parsing also rejects decimals, so 45.5 sets the angle to 0.
            int.TryParse(input.text, out val);
            slider.Angle = val;

        }
    }
}
