/*
 * Data for one cell of the second example scroll view: the text it shows.
 */
using Shape.API;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02CellDto
    {
        public string Message;
    }
}
