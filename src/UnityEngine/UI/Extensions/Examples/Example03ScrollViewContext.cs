/*
 * State shared by the third example's cells: a callback for a pressed cell and the selected index,
 * compared with each cell's DataIndex.
 */
using System;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03ScrollViewContext
    {
        public System.Action<Example03ScrollViewCell> OnPressedCell;
        public int SelectedIndex;
    }
}
