/*
 * Options menu whose magic button opens the awesome menu, using the slider's value as the
 * awesomeness.
 */
using UnityEngine.UI;
namespace UnityEngine.UI.Extensions.Examples
{
    public class OptionsMenu : SimpleMenu<OptionsMenu>
    {
        public Slider Slider;

        public void OnMagicButtonPressed()
        {
            AwesomeMenu.Show(Slider.value);
        }
    }
}
