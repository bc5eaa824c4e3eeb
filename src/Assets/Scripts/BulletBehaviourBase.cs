/*
 * Start caches the transform and the ScoreCounter on the object tagged ScoreCounter, throwing if
 * there is none, and the trigger handler stays empty until a subclass overrides it.
 */
using UnityEngine;

public class BulletBehaviourBase : MonoBehaviour
{
	public float speed;
	public GameObject[] hitParticle;
	public GameObject[] showHitScore;

	protected Transform myTransform;
	protected ScoreCounter scoreCounter;

	protected void Start ()
	{
		myTransform = transform;
		scoreCounter = GameObject.FindGameObjectWithTag ("ScoreCounter").GetComponent<ScoreCounter> ();
	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
	}
}
