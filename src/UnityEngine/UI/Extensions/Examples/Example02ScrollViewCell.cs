using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    /// <summary>
    /// Shows its message, marked while it is the selected cell; its button presses it.
    /// </summary>
    public class Example02ScrollViewCell : FancyScrollViewCell<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] Text message = default;
        [SerializeField] Button button = default;

        void Awake()
        {
            button.onClick.AddListener(() => Context.OnPressedCell(this));
        }

        public override void UpdateContent(Example02CellDto itemData)
        {
            message.text = Context.SelectedIndex == DataIndex ? itemData.Message + " (selected)" : itemData.Message;
        }
    }
}
