/*
 * On Start, builds twenty cells with messages Cell 0 to Cell 19 and passes them to the scroll view
 * set in the inspector.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03Scene : MonoBehaviour
    {
        [SerializeField] Example03ScrollView scrollView = null;

        void Start()
        {
            var cellData = Enumerable.Range(0, 20)
                .Select(i => new Example03CellDto { Message = $"Cell {i}" })
                .ToList();

            scrollView.UpdateData(cellData);
        }
    }
}
