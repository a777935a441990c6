/*
 * Names two sideways directions; left is 0 and right is 1.
 */
namespace Shape.Gameplay
{
	public enum Direction { left, right }
}
