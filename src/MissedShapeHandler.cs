/*
 * Each frame, tests a strip just below the player for overlapping colliders and raises the
 * missed-shape event for each shape that matches the player's current shape and isn't flagged yet.
 * The strip spans the camera's full visible width, its top sits boxOffsetY below the player's
 * height, and it reaches boxHeight further down. The same four corners are drawn as a gizmo when
 * the object is selected. Each inspector edit resets the contact filter to no filtering.
 */
using ScriptableObjectUtility.Events;

using Sirenix.OdinInspector;

using UnityEngine;

[RequireComponent(typeof(Shape.Gameplay.Player)), ExecuteInEditMode]
internal sealed class MissedShapeHandler : MonoBehaviour
{
	/// <summary>
	/// OverlapArea fills at most this many results, so a fourth collider in the strip on the same
	/// frame goes unseen.
	/// </summary>
	private const int MaxShapesInBox = 3;

	[SerializeField, DrawWithUnity] private float boxOffsetY = -1;

	[SerializeField, DrawWithUnity] private float boxHeight = 1;

	[SerializeField, HideInInspector] private ContactFilter2D boxFilter;

	[SerializeField] private LayerMask boxMask;

	[SerializeField] private GameEvent missedShapeEvent;

	private Shape.Gameplay.Player player;

	private readonly Collider2D[] shapesInBox = new Collider2D[MaxShapesInBox];

	private void Awake() => player = GetComponent<Shape.Gameplay.Player>();

	/// <summary>
	/// Each shape of the player's own that falls into the box below it counts as missed, once.
	/// </summary>
	private void Update()
	{
		// OverlapArea needs only two opposite corners, so the top-left and bottom-right are kept.
		GetBox(out Vector2 pointA, out _, out _, out Vector2 pointD);
		int count = Physics2D.OverlapArea(pointA, pointD, boxFilter, shapesInBox);
		for (int i = 0; i < count; i++)
		{
			Shape.Gameplay.ShapeMover shape = shapesInBox[i].GetComponent<Shape.Gameplay.ShapeMover>();
			if (shape && shape.MatchesPlayer && !shape.WasMissed)
			{
				// Flagging before raising stops the same shape from counting again on later frames
				// while it stays in the strip; ShapeMover clears the flag when disabled.
				shape.WasMissed = true;
				missedShapeEvent.Raise();
			}
		}
	}

	private void GetBox(out Vector2 pointA, out Vector2 pointB, out Vector2 pointC, out Vector2 pointD)
	{
		float camHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;
		float y = player.transform.position.y;
		Vector2 camPos = Camera.main.transform.position;
		// Camera y is added too; with the camera at (0,0), size 5, aspect 0.5, player y -3 and
		// offset -1, the top edge runs x -2.5 to 2.5 at y -4, and the bottom sits at -5 with
		// height 1.
		pointA = camPos + new Vector2(-camHalfWidth, y + boxOffsetY);
		pointB = camPos + new Vector2(camHalfWidth, y + boxOffsetY);
		pointC = pointA;
		pointD = pointB;
		pointC.y -= boxHeight;
		pointD.y -= boxHeight;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;

		GetBox(out Vector2 pointA, out Vector2 pointB, out Vector2 pointC, out Vector2 pointD);

		Gizmos.DrawLine(pointA, pointB);
		Gizmos.DrawLine(pointA, pointC);
		Gizmos.DrawLine(pointB, pointD);
		Gizmos.DrawLine(pointC, pointD);
	}

	/// <summary>
	/// Resets the filter so the overlap test does not filter by layer.
	/// </summary>
	private void OnValidate() => boxFilter.NoFilter();
}
