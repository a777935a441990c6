/*
 * Scroll view for the first example that redraws its cells whenever the linked position controller
 * reports a new position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01ScrollView : FancyScrollView<Example01CellDto>
    {
        [SerializeField] ScrollPositionController scrollPositionController = default;
        
        /// <summary>
        /// The keyword new hides the base Awake, so base.Awake is called explicitly before the
        /// listener is added.
        /// </summary>
        new void Awake()
        {
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        public void UpdateData(List<Example01CellDto> data)
        {
            cellData = data;

            // The controller gets the new count before the redraw so its scroll limits match the
            // list.
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }
    }
}
