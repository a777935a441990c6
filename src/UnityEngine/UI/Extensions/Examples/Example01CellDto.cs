/*
 * Data for one cell of the first example scroll view: the text it shows.
 */
using Shape.API;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01CellDto
    {
        public string Message;
    }
}
