using UnityEngine;
using System.Collections;

/// <summary>
/// BBBombLauncher.
/// per http://forum.unity3d.com/threads/73206-Any-ideas-how-to-make-a-bomb-drop-under-a-helicopter.
/// </summary>
public class BBBombLauncher : MonoBehaviour {

	public GameObject bomb;
	public AudioClip bombSound;
	public GameObject bombLaunchPoint;
	public bool isLaucherActive=false;
	
	public bool canShoot=true;
	
	private bool bombFired=false;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown ("x") && canShoot && isLaucherActive && !bombFired) {
			StartCoroutine (GunFire ());
		}
	}
	
	//controla que no se producan varios disparos simultáneos
	IEnumerator GunFire(){
		bombFired=true;
		yield return new WaitForSeconds(0.4f);
			var positionT=bombLaunchPoint.transform.position;
			
			Instantiate(bomb, positionT, transform.rotation);
		audio.PlayOneShot(bombSound, 1/audio.volume);
		bombFired=false;
	}
	//pone en false la variable canShoot desde el Shooter, cuando pierde una vida
	void _canShoot (bool canS) {
		canShoot = canS;
	}
	
	//aca recibe el SendMessage del sendMUIEvents.cs
	void MUI_Bomb(){
		if (canShoot && isLaucherActive && !bombFired) {
			StartCoroutine (GunFire ());
		}
	}
}
