using UnityEngine;

namespace Shape.API
{
    public class Skin : ScriptableObject
    {
        public Shape[] shapes;
        public int diamondCost;

        /// <summary>
        /// 1 once bought.
        /// </summary>
        public int OwnedSkin;

        /// <summary>
        /// A random shape of this skin whose id differs from id.
        /// </summary>
        public Shape GetRandomShape(int id)
        {
            Shape shape;
            do
            {
                shape = shapes[Random.Range(0, shapes.Length)];
            } while (shape.id == id);
            return shape;
        }
    }
}
