/*
 * Destroys its own game object on the first collision with anything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Earth : MonoBehaviour
{
	private void OnCollisionEnter(Collision other)
	{
		Destroy(gameObject);
	}
}
