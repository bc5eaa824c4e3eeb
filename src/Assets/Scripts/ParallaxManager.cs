/*
 * Shifts each background layer horizontally against the camera's movement since the last frame,
 * scaled by the layer's depth. Start derives one scale per layer from its z position. Update eases
 * each layer toward its target with a lerp, then records the camera position for the next frame.
 */
using UnityEngine;

public class ParallaxManager : MonoBehaviour {

	public static ParallaxManager parallaxManagerInstance = null;

	public ParallaxProperties parallaxProperties;

	public Transform cameraTransform;
	private Vector3 initialCameraPosition;

	void Start () 
	{

		initialCameraPosition = cameraTransform.position;
		parallaxProperties.parallaxScales = new float[parallaxProperties.parallaxBackgroundImages.Length];

		for(int i = 0; i < parallaxProperties.parallaxBackgroundImages.Length; i++)
		{
			// The scale is the negated z. For example, a layer at z = -2 gets scale 2, so a camera
			// step of +0.5 in x targets a shift of -1.
			parallaxProperties.parallaxScales[i] = parallaxProperties.parallaxBackgroundImages[i].position.z * -1;
		}
	}

	void Update () 
	{

		for(int i = 0; i < parallaxProperties.parallaxBackgroundImages.Length; i++)
		{
			float parallaxX = (initialCameraPosition.x - cameraTransform.position.x) * parallaxProperties.parallaxScales[i];

			float targetPosX = parallaxProperties.parallaxBackgroundImages[i].position.x + parallaxX;

			Vector3 targetPos = new Vector3(targetPosX, parallaxProperties.parallaxBackgroundImages[i].position.y, parallaxProperties.parallaxBackgroundImages[i].position.z);


			// Moves a fraction smooth * deltaTime of the remaining distance each frame. For
			// example, smooth 10 at 60 fps covers about 17% per frame, so layers trail their
			// targets slightly.
			parallaxProperties.parallaxBackgroundImages[i].position = Vector3.Lerp(parallaxProperties.parallaxBackgroundImages[i].position, targetPos, parallaxProperties.smooth * Time.deltaTime);
		}

		// Storing the current position makes the next frame use only that frame's camera delta.
		initialCameraPosition = cameraTransform.position;

	}

}

/// <summary>
/// Serializable so the settings appear inside ParallaxManager in the inspector. The scales are
/// hidden because Start overwrites them.
/// </summary>
[System.Serializable]
public class ParallaxProperties
{
	public Transform[] parallaxBackgroundImages;
	[HideInInspector]public float[] parallaxScales;
	public float smooth;
}
