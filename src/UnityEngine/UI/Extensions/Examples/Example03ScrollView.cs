/*
 * Wired like the Example02 view but for Example03 cells: Awake hides the template through the base
 * Awake, follows the controller's position and sets a context that reports presses. UpdateData
 * sets the items and the controller's count, which bounds JumpToIndex; a press selects that cell's
 * index and redraws every cell.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03ScrollView : FancyScrollView<Example03CellDto, Example03ScrollViewContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;

        new void Awake()
        {
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
            SetContext(new Example03ScrollViewContext { OnPressedCell = OnPressedCell });
        }

        public void UpdateData(List<Example03CellDto> data)
        {
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }

        /// <summary>
        /// The pressed cell becomes the selection and every cell redraws.
        /// </summary>
        void OnPressedCell(Example03ScrollViewCell cell)
        {
            context.SelectedIndex = cell.DataIndex;
            UpdateContents();
        }
    }
}
