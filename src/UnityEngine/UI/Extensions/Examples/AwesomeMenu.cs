/*
 * Example menu that opens with a background tint and title driven by one awesomeness value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class AwesomeMenu : Menu<AwesomeMenu>
    {
        public Image Background;
        public Text Title;

        public static void Show(float awesomeness)
        {
            Open();

            // The base green is scaled channel by channel and truncated to bytes; 0.5 gives 64,
            // 98, 17.
            Instance.Background.color =
                new Color32((byte) (129f * awesomeness), (byte) (197f * awesomeness), (byte) (34f * awesomeness), 255);

            // The P format shows the value as a percentage, so 0.5 reads as fifty percent.
            Instance.Title.text = $"This menu is {awesomeness:P} awesome";
        }

        public static void Hide()
        {
            Close();
        }
    }
}
