/*
 * Data for one cell of the third example scroll view: the text it shows.
 */
using Shape.API;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03CellDto
    {
        public string Message;
    }
}
