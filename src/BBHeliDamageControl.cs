/*
 * Ends the game when the helicopter crashes. A trigger entry, or a collision either faster than
 * collisionFactor or against anything tagged Finish, plays a crash or water sound and spawns a
 * temporary explosion. It then sets the global game-over and crash flags, shows a failure message
 * through the Player object, and hides every child mesh. Missiles and hurdles are ignored, and a
 * flag keeps the crash to a single run until Reset clears it.
 */
using UnityEngine;

public class BBHeliDamageControl : MonoBehaviour {

	public GameObject selfExplosion;
	bool desroying;
	public AudioClip clip;
	public AudioClip water_clip;
	AudioSource audio_source;
	
	public float collisionFactor = 1.0f;
	void Start () {
		desroying = false;
		// The source is added to the parent object, so this component needs a parent transform.
		audio_source = transform.parent.gameObject.AddComponent<AudioSource>();
		audio_source.playOnAwake = false;
		audio_source.rolloffMode = AudioRolloffMode.Linear;
		audio_source.loop = false;
		
	    audio_source.Stop();
		
		audio_source.clip = clip;
		
		// With linear rolloff, the clip fades to silence at 5000 units from the parent.
		audio_source.maxDistance = 5000;
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider_){
		
		if (!GameConstants.isGameOver && collider != null){
		
	        // Objects tagged missile or Hurdle pass through without effect.
	        if (collider_.tag == "missile")
	            return;
	        if (collider_.tag == "Hurdle")
	            return;
	        if (desroying == false)
	        {
	            desroying = true;
	            // Sound plays only when the crash clip is assigned, including the Finish case that
	            // switches to water_clip.
	            if (clip != null)
	            {
	                if (collider_.tag == "Finish")
	                {
	                    audio_source.clip = water_clip;
	                    audio_source.Play();
	                }
	                else
	                {
	                    audio_source.clip = clip;
	                    audio_source.Play();
	                }
	            }
	            GameConstants.isGameOver = true;
	            if (selfExplosion != null)
	            {
	                GameObject explosion = Instantiate(selfExplosion, transform.position, Quaternion.identity);
	                Destroy(explosion, 5.0f);
	            }
	            GameConstants.isCrashed = true;
	            // Requires an object tagged Player that carries an AirCraftHandler component.
	            GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>().ShowMissionStatMessage("Crashed", "MissionFailed");
	            // Stops the audio source on this object itself. The crash sound plays from the
	            // parent's source, so it is not stopped here.
	            audio.Stop();
	            // The helicopter is hidden by disabling each child MeshRenderer rather than being
	            // destroyed.
	            MeshRenderer[] MR = gameObject.GetComponentsInChildren<MeshRenderer>();
	            for(int i = 0;i < MR.Length;i++){
					MR[i].enabled = false;
				}
	        }
		}
	}
	
	/// <summary>
	/// Clears only the one-crash flag. GameConstants.isGameOver stays as it is, and both crash
	/// handlers return early while it is set.
	/// </summary>
	public void Reset()
    {
        desroying = false;
    }
	private void OnCollisionEnter(Collision collision)
    {
		
		if(!GameConstants.isGameOver){
	        if (collision.collider.tag == "missile")
	            return;
			
	        if (collision.collider.tag == "Hurdle")
	            return;
			
	        if (desroying == true)
	            return;
			
	        // With collisionFactor 1, a hit at a relative speed of 0.8 is ignored and one at 1.2
	        // crashes. Finish-tagged contacts crash at any speed.
	        if (collision.relativeVelocity.magnitude > collisionFactor||collision.collider.tag.Trim()=="Finish")
	        {
				
	            desroying = true;
	            ContactPoint contact = collision.contacts[0];
	            
				if (clip != null)
	            {
	                if (collision.collider.tag == "Finish")
	                {
	                    audio_source.clip = water_clip;
	                    audio_source.Play();
	                }
	                else
	                {
	                    audio_source.clip = clip;
	                    audio_source.Play();
	                }
	            }
	            GameConstants.isGameOver = true;
	            if (selfExplosion != null)
	            {
	                // The explosion is placed 7 units along the first contact's normal from the
	                // contact point.
	                GameObject explosion = Instantiate(selfExplosion, contact.point + contact.normal * 7, Quaternion.identity);
	                Destroy(explosion, 5.0f);
	            }
	            GameConstants.isCrashed = true;
	    		GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>().ShowMissionStatMessage("Crashed", "MissionFailed");
	        
			    audio.Stop();
	            MeshRenderer[] MR = gameObject.GetComponentsInChildren<MeshRenderer>();
				for(int i = 0;i < MR.Length;i++){
					MR[i].enabled = false;
				}
	        }
		}
    }
}
