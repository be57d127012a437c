/*
 * Drives a fired projectile. On start it looks up the health bar, the player's AirCraftHandler and
 * the FireControlHandler on the AttackInsideCamera object, and schedules its own destruction. Each
 * frame it either moves straight onto the fire control's AccuratePoint, while that handler reports
 * a locked target, or pushes itself forward with physics force. On collision it spawns an
 * explosion at the first contact point and lets the fire control destroy any DroneEnemy it struck,
 * adding score. It then sends ApplyDamage up the hierarchy of whatever it hit.
 */
using UnityEngine;
using System.Collections;

public class BulletHandlerPlayer : MonoBehaviour {
	public GameObject explosion;
	public GameObject smoke;
	AirCraftHandler player;
	public HealthBar healthBar;
	
	public Camera camera;
	public bool isBullet;
	public bool isfollow;
	
	FireControlHandler FCH;
	
	public float damage = 1f;
	public float speedFactor = 5000f;
	public float autodestroySec = 10f;
	
	public string objectDestructibleTag = "DroneEnemy"; //name of the objects to destroy
	
	public float duration = 0.5f;
	public float magnitude = 0.5f;
	
	
	void Start () {
		if(GameObject.Find("HealthBar")){
			healthBar=GameObject.Find("HealthBar").GetComponent<HealthBar>();
		}
		
		player =  GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>();
		FCH = GameObject.Find("AttackInsideCamera").GetComponent<FireControlHandler>();
		// The timed destroy bounds the projectile's life even if it never collides; with the
		// default of 10 seconds, a missed shot is removed 10 seconds after it spawns.
		Destroy(gameObject,autodestroySec);
	}
	
	void Update () {
		if(GameConstants.isGameOver){
			return;	
		}	
		int temp = Random.Range(0, 24 - GameConstants.levelNo);
		if(FCH.isAccuratePoint){
			// MoveTowards moves at most 1000 units per second toward the point, about 16.7 units
			// per step at 60 frames a second, and stops exactly on the point instead of
			// overshooting it.
			transform.position = Vector3.MoveTowards(transform.position, FCH.AccuratePoint, 1000* Time.deltaTime);	
		}else{
			// Force is added on every frame that no target is locked, so with no drag the speed
			// keeps growing for as long as the projectile lives.
			rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * speedFactor);
		}
	}
	
	void OnCollisionEnter(Collision collision){
		 ContactPoint contactPoint = collision.contacts[0];
		 Debug.Log("collision.collider name " + collision.collider.name + " collision.collider tag " + collision.collider.tag);
		 if(collision.collider.tag == "DroneEnemy"){
			Debug.Log("Enter collision.collider name " + collision.collider.name + " collision.collider tag " + collision.collider.tag);
			FCH.DestroyEnemy(collision.collider);
		  	player.CalculateScore(7);
		 }
		 Instantiate(explosion, contactPoint.point, Quaternion.identity);
		 // DontRequireReceiver keeps this from raising an error when nothing on the hit object or
		 // its parents handles ApplyDamage.
		 collision.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
		 if(isBullet)
		 	Destroy(gameObject);
	}
	
	IEnumerator DestroyObjects() {
	    yield return new WaitForSeconds(2f);
	}
	
	
	IEnumerator Shake() {
		float elapsed = 0.0f;
		float shakeAltittude = 2f;
		Transform cameraPosition = Camera.main.transform;
		bool isThirdperson = GameObject.Find("AttackInsideCamera").GetComponent<Camera>().enabled;
		if(isThirdperson){
			shakeAltittude = 8f;	
		}
		
		
		Vector3 originalCamPos = cameraPosition.position;
	 
		while (elapsed < duration) {
			elapsed += Time.deltaTime;       
	 
			float percentComplete = elapsed / duration;         
			// The damper stays at 1 for the first three quarters of duration and then falls
			// linearly to 0; at percentComplete 0.875 it is 1 - (3.5 - 3) = 0.5.
			float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
	 
			// map value to [-1, 1]
			float x = Random.value * 2.0f - 1.0f;
			float y = Random.value * 2.0f - 1.0f;
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			
			
			// The camera is held shakeAltittude above its starting point, 2 units or 8 when the
			// AttackInsideCamera is enabled, until duration has elapsed and the position is
			// restored below.
			cameraPosition.position  = new Vector3(originalCamPos.x , originalCamPos.y + shakeAltittude , originalCamPos.z);
			
			yield return null;
		}
	 
		cameraPosition.position = originalCamPos;
	}
}
