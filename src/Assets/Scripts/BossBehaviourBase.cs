/*
 * Keeps a boss's hit count and effect prefabs as public fields; Start caches the ScoreCounter of
 * the object tagged ScoreCounter, and OnTriggerEnter2D is an empty virtual method.
 */
using UnityEngine;

public class BossBehaviourBase : MonoBehaviour
{
	public int countHit;
	public GameObject[] bossParticles;
	public GameObject triggerParticle;
	public GameObject triggerBigBulletParticle;
	public GameObject[] showHitScore;

	protected ScoreCounter scoreCounter;

	protected void Start ()
	{
		scoreCounter = GameObject.FindGameObjectWithTag ("ScoreCounter").GetComponent<ScoreCounter> ();
	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
	}
}
