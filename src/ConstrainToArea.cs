/*
 * In LateUpdate, moves the object to the nearest point on any listed BoxCollider2D, so it stays
 * within their combined area.
 */
using UnityEngine;

public class ConstrainToArea : MonoBehaviour
{
	public BoxCollider2D[] shapes;

	private void LateUpdate()
	{
		Vector3 targetPos = transform.position;
		// With an empty shapes array, targetPos stays at the current position and nothing moves.
		float closestDistance = float.MaxValue;

		foreach (BoxCollider2D shape in shapes)
		{
			Vector3 closestPoint = shape.ClosestPoint(transform.position);
			float currDistance = Vector3.Distance(closestPoint, transform.position);

			if (currDistance < closestDistance)
			{
				closestDistance = currDistance;
				targetPos = closestPoint;
			}
		}

		// Set the position to the closest point on the Collider
		transform.position = targetPos;
	}
}
