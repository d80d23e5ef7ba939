/*
 * Launches the ball forward when it spawns. When it touches water, terrain or a Destroyable-tagged
 * object, it spawns a splash or an explosion at its position and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class CannonBall : MonoBehaviour
{
	public GameObject Splash;
	
	public GameObject Explosion;

	public virtual void Start ()
	{
		// The force is applied in local space, so the ball's spawn rotation sets its flight
		// direction.
		rigidbody.AddRelativeForce(Vector3.forward * 1500f);
	}
	
	public  virtual void OnTriggerEnter (Collider theCollision)
	{
		if(theCollision.gameObject.name == "Water")
		{
			Instantiate(Splash, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		
		if(theCollision.gameObject.name == "Terrain")
		{
			Instantiate(Explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		
		if(theCollision.gameObject.tag == "Destroyable")
		{
			Instantiate(Explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
