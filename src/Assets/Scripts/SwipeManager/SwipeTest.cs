/*
 * Flips a two-image tutorial between its states on horizontal swipes or arrow-key releases.
 * idCombination records which image is in front (0 or 1). Each right or left gesture plays a pair
 * of Animator clips, swaps the selection sprite between its initial and new sprite, and toggles
 * idCombination. Touches are read each frame and count as a swipe only when they are quick and
 * travel far enough.
 */
using UnityEngine;

public class SwipeTest : MonoBehaviour
{

		private float
				fingerStartTime;
		private bool
				isSwipe;
		public Animator[] tutorialImgs;
		/// <summary>
		/// Only 0 and 1 are handled; any other value makes both swipe methods do nothing.
		/// </summary>
		public int idCombination = 0;
		private Sprite initialTutorialSelectedImg;
		public SpriteRenderer tutorialSelectedImg;
		public Sprite newTutorialSelectedImg;

		//Private Variables
		private Vector2
				fingerStartPos = Vector2.zero;
		/// <summary>
		/// Minimum travel in screen pixels, since touch positions are given in pixels.
		/// </summary>
		private float
				minSwipeDist = 50.0f;
		/// <summary>
		/// Maximum seconds between touch start and touch end for a swipe.
		/// </summary>
		private float
				maxSwipeTime = 0.5f;

		// Use this for initialization
		void Start ()
		{
				// Kept so the indicator can be restored when idCombination returns to 0.
				initialTutorialSelectedImg = tutorialSelectedImg.sprite;
		}

		void SwipeRight ()
		{
				if (idCombination == 0) {
						tutorialImgs [0].Play ("MoveRight");
						tutorialImgs [1].Play ("MoveLeft");
						tutorialSelectedImg.sprite = newTutorialSelectedImg;
			
						idCombination = 1;
				} else if (idCombination == 1) {
						tutorialImgs [1].Play ("MoveRight");
						tutorialImgs [0].Play ("MoveLeft");
						tutorialSelectedImg.sprite = initialTutorialSelectedImg;
			
						idCombination = 0;
				}
		}

		/// <summary>
		/// Uses different clip names from SwipeRight, but toggles the sprite and idCombination the
		/// same way.
		/// </summary>
		void SwipeLeft ()
		{
				if (idCombination == 0) {
						tutorialImgs [0].Play ("MoveLeftSwipeLeft");
						tutorialImgs [1].Play ("MoveLeftSwipeLeftFront");
						tutorialSelectedImg.sprite = newTutorialSelectedImg;
			
						idCombination = 1;
				} else if (idCombination == 1) {
						tutorialImgs [1].Play ("MoveLeftSwipeLeft");
						tutorialImgs [0].Play ("MoveLeftSwipeLeftFront");
						tutorialSelectedImg.sprite = initialTutorialSelectedImg;
			
						idCombination = 0;
				}
		}

		// Update is called once per frame
		void Update ()
		{
				#region Keyboard Move Tutorial

				// Both conditions must hold on the same frame: the axis still positive and the
				// right arrow released.
				if (Input.GetAxis ("Horizontal") > 0 && Input.GetKeyUp (KeyCode.RightArrow)) {
						SwipeRight ();
				}
		
				if (Input.GetAxis ("Horizontal") < 0 && Input.GetKeyUp (KeyCode.LeftArrow)) {
						SwipeLeft ();
				}

				#endregion

				#region Mobile Move Tutorial

				if (Input.touchCount > 0) {//if there is any touch
						foreach (Touch touch in Input.touches) {//check all touches
								switch (touch.phase) {
								case TouchPhase.Began:
										isSwipe = true;
										// The start time and position are shared by all touches,
										// so a later Began from another finger replaces them.
										fingerStartTime = Time.time;
										fingerStartPos = touch.position;
										break;
                
								case TouchPhase.Canceled:
										//The touch is being canceled
										isSwipe = false;
										break;
                
								case TouchPhase.Ended:
										float gestureTime = Time.time - fingerStartTime;
										float gestureDist = (touch.position - fingerStartPos).magnitude;
                    
										// Example: from (100, 200) to (220, 230) in 0.3 s, the
										// distance is about 123.7, which is over 50, and |x| >
										// |y|, so it counts as a right swipe.
										if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist) {
												Vector2 direction = touch.position - fingerStartPos;
												Vector2 swipeType = Vector2.zero;
                        
												if (Mathf.Abs (direction.x) > Mathf.Abs (direction.y)) {
														//the swipe is horizontal:
														swipeType = Vector2.right * Mathf.Sign (direction.x);
												} else {
														//the swipe is vertical:
														swipeType = Vector2.up * Mathf.Sign (direction.y);
												}
                        
												if (swipeType.x != 0.0f) {
														if (swipeType.x > 0.0f) {
																//MOVE RIGHT
																Debug.Log ("Right");
																SwipeRight ();
														} else {
																//MOVE LEFT
																Debug.Log ("Left");
																SwipeLeft ();
														}
												}
                        
												// Vertical swipes are only logged.
												if (swipeType.y != 0.0f) {
														if (swipeType.y > 0.0f) {
																//MOVE UP
																Debug.Log ("Up");
														} else {
																//MOVE DOWN
																Debug.Log ("Down");
														}
												}
										}
                    
										break;
								}
						}
				}

				#endregion
				
		}
}
