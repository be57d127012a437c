/*
 * Pushes a dropped bomb along its own local down axis every physics step. On its first collision
 * it spawns an explosion, sends damage up the struck object's hierarchy, destroys objects with the
 * destructible tag under a bigger blast, and then removes itself.
 */
using UnityEngine;
	
	public class BBBombTraiectory : MonoBehaviour {
		
		public GameObject explosion;
		public GameObject bigExplosion;
		public GameObject smoke;
	    public float forceForward=100.0f;
		public float damage = 5.0f;
	    public string objectDestructibleTag = "destructible";
		bool exploded = false;
			
		// Use this for initialization
		void Start () {
			
		}
		
		void FixedUpdate () {
	
			rigidbody.AddForce(transform.TransformDirection(Vector3.down) * forceForward);
		}
		
		
		void OnCollisionEnter(Collision collision){
			// The flag makes any further contacts during the 2.5 second removal delay do nothing,
			// so damage and explosions happen once per bomb.
			if(exploded) return;
			exploded = true;
			print ("Yahan aya 2");
			Instantiate(explosion, transform.position, Quaternion.identity);
			collision.collider.gameObject.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			if(collision.gameObject.tag == objectDestructibleTag)
			{
				Instantiate(bigExplosion, collision.gameObject.transform.position, Quaternion.identity);
				Destroy(collision.gameObject);
			}
			Destroy(this.gameObject, 2.5f);
			
		}
	
	}
