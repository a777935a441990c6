/*
 * Marks a shape as target or avoid by swapping the sprite and sorting layer of the child it sits
 * on. The choice depends on whether the parent ShapeMover's shape equals the player's current
 * shape. It is refreshed on every Player.changeShape event, with a subscription that lasts from
 * Start until OnDestroy.
 */
using UnityEngine;

namespace Shape.Gameplay
{
    [RequireComponent(typeof(SpriteRenderer))]
    internal sealed class TutorialSymbol : MonoBehaviour
    {
        private ShapeMover shapeMover;
        private SpriteRenderer spriteRenderer;
        
        [SerializeField] private Sprite targetSprite;
        [SerializeField] private Sprite avoidSprite;
        
        [SerializeField] private string targetSortingLayerName;
        [SerializeField] private string avoidSortingLayerName;

        private void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            shapeMover = GetComponentInParent<ShapeMover>();
            
            // The symbol cannot work without a parent mover, so setup stops with an exception.
            if (!shapeMover) {
                throw new UnityException("No ShapeMover in parent!");
            }
        }

        private void OnDestroy()
        {
            Player.changeShape -= UpdateShape;
        }

        private void Start()
        {
            Player.changeShape += UpdateShape;
            
            // This call sets the symbol once at start, before any shape change is raised.
            UpdateShape(Player.Instance.currentShape);
        }

        private void OnValidate()
        {
        }
        
        private void UpdateShape(API.Shape shape)
        {
            // The mover's shape is compared with == against the shape the player just took.
            bool isTarget = shape == shapeMover.thisShape;
            spriteRenderer.sprite = isTarget ? targetSprite : avoidSprite;

            spriteRenderer.sortingLayerID = SortingLayer.NameToID(isTarget ? targetSortingLayerName : avoidSortingLayerName);
        }
    }
}
