/*
 * Pulses three child blocks one after another with iTween while the loading screen shows. After
 * five seconds it loads the MainMenu scene, which ends the animation with this object.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour {

	public LoadingScript(){
	}

	// Use this for initialization
	void Start () {
		animateLoadingBlocks();
		StartCoroutine( "animateLoadingBlocks" );
		StartCoroutine( "replaceScene" );

	}


	IEnumerator replaceScene(){
		yield return new WaitForSeconds( 5 );
		print("Replace Scene");
		// Loading the new scene destroys this object, which also stops the block coroutine.
		Application.LoadLevel("MainMenu");

	}

	int blockNum = 0;
	/// <summary>
	/// Each run scales the current child to 1.4 over one second, with a second tween returning it
	/// to 1.0 after half a second. It then moves to the next block and, after half a second, starts
	/// itself again. This repeats until the scene changes.
	/// </summary>
	IEnumerator animateLoadingBlocks(){
		float time = 1;
		if(this.transform.gameObject){
			Transform t = this.transform.GetChild(blockNum);
			Hashtable ht = new Hashtable();
			ht.Add("x",1.4);
			ht.Add("y",1.4);
			ht.Add("time",time);
			ht.Add("easetype",iTween.EaseType.easeInOutBack);
			iTween.ScaleTo(t.gameObject,ht);
			iTween.ScaleTo(t.gameObject,iTween.Hash("x",1.0f,"y",1.0f,
			                                        "time",time,
			                                        "delay",(time/2),
			                                        "easetype",iTween.EaseType.easeInOutBack
			                                        ));

			print("Block Num = "+blockNum);
			// The index cycles 0, 1, 2, 0, so this object needs at least three children.
			if(blockNum == 2 )
				blockNum = 0;
			else
				blockNum++;
			iTween.ScaleTo(t.gameObject,iTween.Hash("x",1.0f,"y",1.0f,
			                                        "time",time,
			                                        "delay",(time/2),
			                                        "easetype",iTween.EaseType.easeInOutBack
			                                        ));
			yield return new WaitForSeconds(time/2);
			StartCoroutine("animateLoadingBlocks");

		}


	}

}
