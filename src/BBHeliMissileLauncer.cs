/*
 * Fires missiles from one of three launch points picked at random, on the space key or through the
 * MUI_Shoot message. A coroutine sets a busy flag, waits 0.4 seconds, spawns the missile with this
 * object's rotation and plays the launch sound, then clears the flag. This allows at most one
 * pending launch at a time.
 */
using UnityEngine;
	using System.Collections;
	
	public class BBHeliMissileLauncer : MonoBehaviour {
	    public GameObject missile;
	    public AudioClip missileSound;
	    public GameObject missileLaunchPoint_1;
	    public GameObject missileLaunchPoint_2;
	    public GameObject missileLaunchPoint_3;
		public bool canShoot = true;
		public bool isLaucherActive;
		
		private bool missileFired = false;
		

		void MUI_Shoot(){
			if(canShoot && isLaucherActive && !missileFired){
				StartCoroutine(GunFire());
			}
		}
		
		void Update () {
		
			print("missile lunched");
			if (Input.GetKeyDown("space")) {
			
				print("space bar canShoot "+canShoot+"isLaucherActive"+isLaucherActive);
				if(canShoot && isLaucherActive){
					if(!missileFired){
						StartCoroutine(GunFire());
					}
					
					print("firing");
				}
	        }
		}
		
		IEnumerator GunFire()
	    {
			missileFired = true;
	        yield return new WaitForSeconds(.4f);
	        Vector3 positionT = missileLaunchPoint_1.transform.position;
	        // The integer overload excludes the upper bound, so rnd is 1, 2 or 3 and one of the
	        // cases always applies.
	        int rnd = Random.Range(1, 4);
	        switch (rnd)
	        {
	            case 1:
	                positionT = missileLaunchPoint_1.transform.position;
	                break;
	            case 2:
	                positionT = missileLaunchPoint_2.transform.position;
	                break;
	            case 3:
	                positionT = missileLaunchPoint_3.transform.position;
	                break;
	        }
	        Instantiate(missile,
	            positionT,
	            transform.rotation);
	        // The volume scale 1/audio.volume cancels the source volume. For example, at volume
	        // 0.5 the scale is 2, so the shot plays at full level.
	        audio.PlayOneShot(missileSound, 1.0F / audio.volume);
			missileFired = false;
		}
		
		/// <summary>
		/// Receives the flying state that BBHelicopterScript.isFlying sends, so missiles are
		/// blocked while not flying.
		/// </summary>
		void _canShoot(bool canS)
		{
			canShoot = canS;
		}
	}
