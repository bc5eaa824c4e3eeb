/*
 * Waits 2.02 seconds after start, then loads the Start_Menu scene.
 */
using UnityEngine;

public class SplashScreenAnimation : MonoBehaviour
{
		void Start ()
		{
				Invoke ("LoadStartMenu", 2.02f);
		}

		void LoadStartMenu ()
		{
				Application.LoadLevel ("Start_Menu");
		}
}
