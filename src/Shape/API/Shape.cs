using UnityEngine;

namespace Shape.API
{
    /// <summary>
    /// One shape of a skin; ids start at 1, so an id of 0 matches none.
    /// </summary>
    public class Shape : ScriptableObject
    {
        public int id;
        public Sprite sprite;
    }
}
