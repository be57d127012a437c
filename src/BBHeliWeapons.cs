/*
 * Runs the machine gun. While the gun is active and shooting is allowed, the B key or the
 * on-screen shoot flag fires a raycast from the emitter, at most once per fire delay. A hit spawns
 * an impact effect, sends damage up the struck hierarchy and destroys destructible-tagged targets.
 * A centred crosshair is drawn while cameraAIM reports the aim view.
 */
using UnityEngine;
	
	public class BBHeliWeapons : MonoBehaviour {
	
		public GameObject gun_Emitter_Object;
	    public float weapon_Fire_Delay;
	    public GameObject bullet_Impact_Prefab;
		public float damage = 5.0f;
				
	    private float weapon_Fire_Timer = 0.0f;
	
		public bool isMachineGunActive = false;
		public bool canShoot = false;
		private bool MUIShoot = false;
		public GameObject smoke;
		public GameObject bigExplosion;
		public Texture2D _aimTEX;
		private bool _enableAIM;
         public string objectDestructibleTag = "destructible";
	
		void Start () {
		
		}
		
		void Update () {
			if(!isMachineGunActive){
				return;
			}
			if(!canShoot){
				return;
			}
			// The on-screen button state is read from PlayerPrefs, where a stored 1 means pressed.
			MUIShoot = PlayerPrefs.GetFloat("isOVER_shoot_button") == 1;
			// Emission is turned off every frame and back on only in a frame that fires, so muzzle
			// particles appear only on firing frames.
			gun_Emitter_Object.particleEmitter.emit = false;
			if (Input.GetKeyDown("b") || MUIShoot)
	        {
	            // With a 0.1 second delay at 60 fps, the timer reaches the delay every 6 to 7
	            // frames, which limits a held on-screen button to roughly 9 or 10 shots per
	            // second. The key fires only on the frame it is pressed.
	            if (weapon_Fire_Timer >= weapon_Fire_Delay)
	            {
	                weapon_Fire_Timer = 0.0f;
	                if (!gun_Emitter_Object.audio.isPlaying)
	                    gun_Emitter_Object.audio.Play();
	                gun_Emitter_Object.particleEmitter.emit = true;
	                
					RaycastHit hit;
	                if(Physics.Raycast(gun_Emitter_Object.transform.position,gun_Emitter_Object.transform.forward,out hit)){
	                    Instantiate(bullet_Impact_Prefab, hit.point, Quaternion.LookRotation(hit.normal));
						hit.collider.gameObject.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
						if(hit.collider.tag == objectDestructibleTag)
						{
							Instantiate(smoke, hit.collider.gameObject.transform.position, Quaternion.identity);
			    	        Instantiate(bigExplosion, hit.collider.gameObject.transform.position, Quaternion.identity);
				            Destroy(hit.collider.gameObject);
						}
	                }
	            }
	        }
	        // The timer advances only while the gun is active and allowed to shoot, because the
	        // early returns above skip this line.
	        weapon_Fire_Timer += Time.deltaTime;
		}
		
		void _canShoot(bool canS)
		{
			canShoot = canS;
		}
		
		void OnGUI()
		{
	   		if (_enableAIM) {
		        // Draws a 100x100 texture centred on the screen.
		        GUI.DrawTexture(new Rect(Screen.width/2 - 50, Screen.height/2 - 50, 100, 100), _aimTEX, ScaleMode.ScaleToFit, true, 0.0f);
		    }
		}
		
		void cameraAIM(bool isAIM){
			if(isAIM){
				_enableAIM = true;
			}else{
				_enableAIM =false;		
			}
		}
	}
