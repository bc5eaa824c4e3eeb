/*
 * Tells whether any touch that is still down lies in a rectangle centred on this object, mapping
 * each touch's screen position to world coordinates through the main camera.
 */
using UnityEngine;

public class TouchpadBehaviour : MonoBehaviour
{
	// The touch zone, centred on the pad, in world units.
	public Vector2 TouchZoneSize = new Vector2 (1f, 1f);

	public bool isTouch
	{
		get
		{
			if (!isActiveAndEnabled)
			{
				return false;
			}

			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					continue;
				}

				Vector2 offset = (Vector2)Camera.main.ScreenToWorldPoint (touch.position) - (Vector2)transform.position;

				// The bounds are strict, so on a 1 by 1 zone a touch offset by exactly 0.5 misses.
				if (Mathf.Abs (offset.x) < TouchZoneSize.x / 2f && Mathf.Abs (offset.y) < TouchZoneSize.y / 2f)
				{
					return true;
				}
			}
			return false;
		}
	}
}
