/*
 * Flies a projectile through the first four transforms in the GameManager's targets, drops a trail
 * point on the current level's planet each frame, and reports the outcome through shared
 * GameManager fields. Start must run before Update, because it caches the manager and fills the
 * waypoint list. The manager's move flag is set true at launch and false when the projectile ends.
 * The projectile is destroyed on reaching the last waypoint or on hitting an object named Cube or
 * Core, and only Core sets over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bullet : MonoBehaviour
{
	public GameObject pointPrefab;
	public GameObject cubePrefab;
	public int CurrentWayPointID;
	public float reachDistance;
	public float distance;
	public GameObject game;
	public GameManager touch;
	public bool getCollision;
	public Vector3 targetPosition;
	public GameObject impactObject;
	public List<Transform> final;
	
	// Start is called before the first frame update
	void Start()
	{
		game = GameObject.Find("GameManager");
		touch = game.GetComponent<GameManager>();
		touch.move = true;
		
		// The collider radius grows with mass; a mass of 400 gives a radius of 0.1.
		gameObject.GetComponent<SphereCollider>().radius = touch.mass * 0.00025f;

		if (impactObject == null)
		{
			impactObject = gameObject.GetComponent<HyperbitProjectileScript>().impactParticle;
		}

		if(gameObject.GetComponent<HyperbitProjectileScript>() != null)
		{
			gameObject.GetComponent<HyperbitProjectileScript>().projectileParticle.transform.localScale *= touch.mass / 100f;
	}

		

		final.Add(touch.targets[0]);
		final.Add(touch.targets[1]);
		final.Add(touch.targets[2]);
		final.Add(touch.targets[3]);
	}

	private void Update()
	{
		ChangeSize();
		// The distance is taken before the move, so the waypoint advances on the frame after the
		// projectile comes within reachDistance.
		float distance = Vector3.Distance(final[CurrentWayPointID].position, transform.position);
		transform.position = Vector3.MoveTowards(transform.position, final[CurrentWayPointID].position, Time.deltaTime * touch.speed);
		
		if (distance <= reachDistance && CurrentWayPointID < final.Count - 1)
		{
			CurrentWayPointID++;
		}

		GameObject go = Instantiate(pointPrefab,transform.position,transform.rotation);
		// The scale is mass × 0.0025 × (10 − currentLevel) × 0.1; mass 100 at level 2 gives 0.25 ×
		// 8 × 0.1 = 0.2.
		go.transform.localScale = Vector3.one * touch.mass * 0.0025f * (10 - touch.currentLevel) * 0.1f;
		go.transform.SetParent(GameObject.Find(touch.planets[touch.currentLevel].name).transform);

		// MoveTowards lands exactly on its target, so this matches once the last waypoint is
		// reached.
		if (transform.position == final[3].position)
		{
			touch.move = false;
			Destroy(gameObject);
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "Cube")
		{
			touch.collisionPoint = other.transform.position;
			getCollision = true;
			touch.move = false;
			touch.score++;
			Destroy(gameObject);
		}
		else if (other.gameObject.name == "Core")
		{
			touch.over = true;
			touch.move = false;	
			touch.score++;
			Destroy(gameObject);
		}
    }

	void ChangeSize()
	{
		// The size grows 0.0125 per mass level; massLevel 4 gives 0.17.
		float newSize = 0.12f + (0.0125f * touch.massLevel);
		impactObject.transform.localScale = new Vector3(newSize,newSize,newSize);
	}
}
