/*
 * Turns a touch on this sprite button into a short-lived canDo flag that menu controllers poll.
 * When the first touch's ray hits the collider of a Button-tagged object, canDo becomes 1 and the
 * BoxCollider is disabled. A press animation plays outside CREDITS, and SetFalse clears canDo 0.1
 * s later. The collider is enabled again on any frame with no touches, and the sound button also
 * swaps its sprite on each hit.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour
{
		[HideInInspector]
		public int
				canDo = 0;

		#region Change Sprite Button Variables

		public Sprite
				changeSpriteButton;
	    
		Sprite
				oldSpriteButton;

		#endregion
	
		void Start ()
		{
				oldSpriteButton = GetComponent<SpriteRenderer> ().sprite;
		}

		void SetFalse ()
		{
				canDo = 0;

				GetComponent<BoxCollider> ().enabled = false;
		}

		void Update ()
		{
				// The touchpad button's sprite follows the HidePads preference: 1 shows the
				// alternate sprite and 0 shows the original.
				if (collider.gameObject.name == "button_touchpad") {
						if (PlayerPrefs.GetInt ("HidePads") == 1) {
								GetComponent<SpriteRenderer> ().sprite = changeSpriteButton;
						} else if (PlayerPrefs.GetInt ("HidePads") == 0) {
								GetComponent<SpriteRenderer> ().sprite = oldSpriteButton;
						}
				}


				if (Input.touchCount > 0) {
						Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
						RaycastHit hit;

						if (collider.Raycast (ray, out hit, 1000)) {
								if (collider.gameObject.tag == "Button") {
										if (collider.gameObject.name == "button_sound") {
												if (GetComponent<SpriteRenderer> ().sprite == oldSpriteButton) {
														GetComponent<SpriteRenderer> ().sprite = changeSpriteButton;
												} else if (GetComponent<SpriteRenderer> ().sprite == changeSpriteButton) {
														GetComponent<SpriteRenderer> ().sprite = oldSpriteButton;
												}
										}

										GetComponent<BoxCollider> ().enabled = false;
										canDo = 1;
										if (GameController.GameControllerProperties.GetCurrentGameState () != GameState.CREDITS) {
												GetComponent<Animator> ().SetTrigger ("CanBtn");
										}
										// SetFalse is invoked by name, so renaming it breaks the
										// reset.
										Invoke ("SetFalse", 0.1f);
								}
						}
				} else {
						GetComponent<BoxCollider> ().enabled = true;
				}
		}
}
