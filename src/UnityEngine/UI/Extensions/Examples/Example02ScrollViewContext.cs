/*
 * State shared by the second example's cells: a callback for a pressed cell and the selected
 * index, compared with each cell's DataIndex.
 */
using System;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollViewContext
    {
        public System.Action<Example02ScrollViewCell> OnPressedCell;
        public int SelectedIndex;
    }
}
