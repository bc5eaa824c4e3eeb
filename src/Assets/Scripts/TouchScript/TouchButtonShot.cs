using UnityEngine;

public class TouchButtonShot : MonoBehaviour
{
		/// <summary>
		/// Same canDo flag as TouchButton; SetFalse resets it to 0.
		/// </summary>
		[HideInInspector]
		public int
				canDo = 0;
	
		void SetFalse ()
		{
				canDo = 0;
		}

		// Update is called once per frame
		void Update ()
		{
		}
}
