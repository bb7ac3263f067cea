/*
 * Stand-in for the third-party projectile-effect script: it holds the impact and projectile
 * particle objects that Bullet reads, and does nothing itself.
 */
using UnityEngine;

public class HyperbitProjectileScript : MonoBehaviour
{
	public GameObject impactParticle;
	public GameObject projectileParticle;
}
