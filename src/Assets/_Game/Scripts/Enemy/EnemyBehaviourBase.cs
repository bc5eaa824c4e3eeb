using UnityEngine;

public class EnemyBehaviourBase : MonoBehaviour
{
	public int countHit;
	[HideInInspector]
	public bool isChecked;
	public GameObject[] explosionParticle;
	public GameObject triggerParticle;
	public GameObject[] showHitScore;

	protected Transform myTransform;
	protected ScoreCounter scoreCounter;

	protected void Start ()
	{
		myTransform = transform;
		scoreCounter = GameObject.FindGameObjectWithTag ("ScoreCounter").GetComponent<ScoreCounter> ();
	}

	// A missile only takes an enemy nearer than x = 10 as its target (MissileBulletBehaviour):
	// an enemy that is not within that distance is never held as checked.
	protected void CheckDistance ()
	{
		if (myTransform.position.x >= 10f)
		{
			isChecked = false;
		}
	}

	public virtual void OnTriggerEnter2D (Collider2D coll)
	{
	}
}
