/*
 * Scrolls scenery and the credits, choosing behaviour by GameObject name. Other objects move along
 * x and wrap from x < -15 back to the right. "chocolate_river" wraps from -20 to 20. "credits"
 * follows vertical touch drags or auto-scrolls, and wraps back to y = -5.
 */
using UnityEngine;

public class CloudBehaviour : MonoBehaviour
{

	public float speed;

	public TouchpadBehaviour touchPad;

	public float speedSwipe;

	void Start ()
	{
		// Keeps the screen from sleeping while any object with this component starts.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void Update ()
	{
		if (gameObject.name != "chocolate_river" && gameObject.name != "credits")
		{
			transform.Translate(speed * Time.deltaTime, 0, 0);
			if (transform.position.x < -15)
			{
				if (gameObject.name == "cloud_background_randomize")
				{
					// Random.Range with floats includes both ends, so the background cloud
					// reappears at x 15 with y from -2 to 2.
					float clamp = Random.Range(-2f, 2f);
					transform.position = new Vector3(15, clamp, transform.position.z);
				}
				else if (gameObject.name == "cloud_foreground")
				{
					float clamp = Random.Range(-3f, 2f);
					// The foreground cloud restarts far to the right at x 700, which delays its
					// return much longer than the other clouds.
					transform.position = new Vector3(700, clamp, transform.position.z);
				}
				else 
				{
					transform.position = new Vector3(25, transform.position.y, transform.position.z);
				}
			}
		}
		else if (gameObject.name == "chocolate_river")
		{
			transform.Translate(speed * Time.deltaTime, 0, 0);
			if (transform.position.x < -20)
			{
				transform.position = new Vector3(20, transform.position.y, transform.position.z);
			}
		}
		else if (gameObject.name == "credits")
		{
			if (touchPad.isTouch == true)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
					transform.Translate(0, deltaPosition.y * speedSwipe * Time.deltaTime, 0);
				}
			}
			else
			{
				transform.Translate(0, speed * Time.deltaTime, 0);
			}
			// Leaving either bound resets the credits to y = -5: scrolling above 20 restarts them,
			// and dragging them below -5 pins them there.
			if (transform.position.y > 20 || transform.position.y <= -5)
			{
				transform.position = new Vector3(transform.position.x, -5, transform.position.z);
			}
		}
	}
}
