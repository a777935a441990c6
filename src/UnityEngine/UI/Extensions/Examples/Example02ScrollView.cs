/*
 * Redraws its cells from the data handed in and moves them as the controller's position changes.
 * Awake hides the template through the base Awake, subscribes UpdatePosition and sets a context
 * whose OnPressedCell stores the pressed index as SelectedIndex and redraws. UpdateData also gives
 * the controller the count that clamps JumpToIndex.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollView : FancyScrollView<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;

        new void Awake()
        {
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
            SetContext(new Example02ScrollViewContext { OnPressedCell = OnPressedCell });
        }

        public void UpdateData(List<Example02CellDto> data)
        {
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }

        /// <summary>
        /// The pressed cell becomes the selection and every cell redraws.
        /// </summary>
        void OnPressedCell(Example02ScrollViewCell cell)
        {
            context.SelectedIndex = cell.DataIndex;
            UpdateContents();
        }
    }
}
