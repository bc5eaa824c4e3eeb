using UnityEngine;

public class JoystickBehaviour : MonoBehaviour
{
	// A touch that begins this near the joystick drives it; a drag this long gives a full axis.
	public float radius = 1f;

	int fingerId = -1;
	Vector2 startPosition;
	Vector2 currentPosition;

	void Update ()
	{
		bool held = false;

		foreach (Touch touch in Input.touches)
		{
			Vector2 point = Camera.main.ScreenToWorldPoint (touch.position);

			if (touch.fingerId == fingerId)
			{
				held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
				currentPosition = point;
			}
			else if (fingerId == -1 && touch.phase == TouchPhase.Began && Vector2.Distance (point, transform.position) <= radius)
			{
				fingerId = touch.fingerId;
				startPosition = point;
				currentPosition = point;
				held = true;
			}
		}

		if (!held)
		{
			fingerId = -1;
		}
	}

	// In -1..1: from the drag while a touch drives the joystick, else from the keyboard.
	public float GetAxis (string axisName)
	{
		if (fingerId == -1)
		{
			return Input.GetAxis (axisName);
		}

		Vector2 drag = (currentPosition - startPosition) / radius;

		if (axisName == "Horizontal")
		{
			return Mathf.Clamp (drag.x, -1f, 1f);
		}
		if (axisName == "Vertical")
		{
			return Mathf.Clamp (drag.y, -1f, 1f);
		}
		return 0f;
	}
}
