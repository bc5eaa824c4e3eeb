// Stand-in for the Unity engine (UnityEngine): the built-in components that the game's scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Keeps its parameters and the state last played; the host plays the clips' events.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public string lastPlayedState;
		public int playCount;

		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// Stored as a plain true that nothing resets, unlike Unity, where a trigger is consumed
		/// when a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public bool GetBool(string name) { return parameters.TryGetValue(name, out object value) && value is bool b && b; }

		/// <summary>
		/// Only records the state name and counts the call, and no clip runs, whereas Unity's Play
		/// switches the state machine to that state.
		/// </summary>
		public void Play(string stateName)
		{
			lastPlayedState = stateName;
			playCount++;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// Art is not here: a sprite is a blank, named placeholder.
	public class Sprite : Object
	{
	}

	// Sound is not here: a clip is a blank, named placeholder.
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float minDistance = 1f;

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// Ignores volumeScale and the source's volume and only logs the clip's name, whereas
			// Unity plays the sound.
			Debug.Log("Sound: " + (clip == null ? "(no clip)" : clip.name));
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera camera in Engine.FindAll<Camera>())
				{
					if (camera.tag == "MainCamera" && camera.enabled)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 center = transform.position;
			return new Vector3(
				center.x + (screen.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				center.y + (screen.y / Screen.height * 2f - 1f) * orthographicSize,
				center.z + screen.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 center = transform.position;
			return new Vector3(
				((world.x - center.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
				((world.y - center.y) / orthographicSize + 1f) * 0.5f * Screen.height,
				world.z - center.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
			return new Ray(origin, Vector3.forward);
		}
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion)
		{
			// Moves by the full motion with no collision test and returns nothing, whereas Unity's
			// controller stops or slides against colliders and returns collision flags.
			transform.position = transform.position + motion;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool enabled = true;

		public virtual bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// The box is taken along the world axes.
		public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!enabled)
			{
				return false;
			}
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(scale, center);
			Vector3 half = Vector3.Scale(scale, size) * 0.5f;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] low = { middle.x - Math.Abs(half.x), middle.y - Math.Abs(half.y), middle.z - Math.Abs(half.z) };
			float[] high = { middle.x + Math.Abs(half.x), middle.y + Math.Abs(half.y), middle.z + Math.Abs(half.z) };
			float near = 0f, far = maxDistance;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(direction[axis]) < 1e-9f)
				{
					if (origin[axis] < low[axis] || origin[axis] > high[axis])
					{
						return false;
					}
					continue;
				}
				float t1 = (low[axis] - origin[axis]) / direction[axis];
				float t2 = (high[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
				{
					return false;
				}
			}
			hitInfo.distance = near;
			hitInfo.point = ray.GetPoint(near);
			hitInfo.collider = this;
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset = Vector2.zero;

		internal Vector2 Center
		{
			get { return (Vector2)(transform.position + Vector3.Scale(transform.lossyScale, offset)); }
		}
	}

	// Its box is taken along the world axes.
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal Vector2 HalfSize
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector2(Math.Abs(size.x * scale.x) * 0.5f, Math.Abs(size.y * scale.y) * 0.5f);
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
			}
		}
	}
}
