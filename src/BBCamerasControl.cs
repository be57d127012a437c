/*
 * Keeps a set of camera objects for the vehicle and, in 3D mode, cycles the active one when C is
 * pressed. In 3D, Start aims the shared follow camera in slot 0 at this object and stores its
 * starting pose; in 2D that camera is only switched off.
 */
using UnityEngine;

public class BBCamerasControl : MonoBehaviour {

	public bool is2DGame = false;
	public GameObject[] Cameras;
	public int totCameras = 3;
	private int currentCamera = 0;

	private Vector3 cameraFollowStartPos;
	private Quaternion cameraFollowStartRot;
	private NewSmoothFollow _NSF;
	
	void Start () {
		if(is2DGame){
			if (Cameras[0] == null){
				Cameras[0] = GameObject.Find("SharedCameraFollow");
			}
			Cameras[0].SetActive(false);
		}else{
			if (Cameras[0] == null){
				Cameras[0] = GameObject.Find("SharedCameraFollow");
			}
			_NSF = Cameras[0].GetComponent<NewSmoothFollow>();
			_NSF.target = gameObject.transform;
			
			Cameras[0].SetActive(true);
			
			cameraFollowStartPos = Cameras[0].transform.position;
			cameraFollowStartRot = Cameras[0].transform.rotation;
		}
	}
	
	void Update () {
		if(!is2DGame){
			if (Input.GetKeyDown(KeyCode.C)){
				MUI_changeCamera();
			}
		}
	}
	
	void MUI_changeCamera(){
		if(!is2DGame){
			// Steps through indices 0 to totCameras-1: with totCameras 3 the order is 1, 2, 0, 1.
			// Cameras therefore needs at least totCameras entries, and none of them may be null,
			// because the loop calls SetActive on each one.
			currentCamera++;
			
			if(currentCamera == totCameras){
				currentCamera = 0;
			}
			foreach(GameObject cams in Cameras){
				cams.SetActive(false);
			}
			
			Cameras[currentCamera].SetActive(true);
			
			// Receivers are optional. BBHeliWeapons uses this cameraAIM flag to show or hide its
			// crosshair when it sits on the same object.
			if(currentCamera == 3){
				gameObject.SendMessage("cameraAIM",true,SendMessageOptions.DontRequireReceiver);
			}else{
				gameObject.SendMessage("cameraAIM",false,SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}

	/// <summary>
	/// Turns every camera off and the follow camera on, then asks the follow camera's object to
	/// restart. _NSF is only set in the 3D branch of Start, which matches this 3D-only path.
	/// </summary>
	void changeCameraBeforeDIE(){
		if(!is2DGame){
			if(Cameras != null){
				foreach(GameObject cams in Cameras){
					if(cams != null){
						cams.SetActive(false);
					}
				}
			}
			if(Cameras[0] != null){
				Cameras[0].SetActive(true);
			}
			
			StartCoroutine("executeChange");

			_NSF.gameObject.SendMessage("restartLevel");
		}else{
		
		}
	}
}
