using System.Collections.Generic;
using UnityEngine;
public class sendMUIEvents : MonoBehaviour {

	public GameObject[] MUICommands;
	public List<GameObject> MUIObjectUseAcceleration;
	public bool useInputAccelerationToMove=false;
	public int MUICommandLayer=10; //set to MUICommandButt by defalt (Inspector > Layer Editor), layer must be crated in project
	
	
	//real and test aspect from MUI_Panel on res 800x480 (depends on camera size and display aspect) size at 26px above bottom and 26px at left
	public float testCameraSize=4.5f;
	public float res_800x480=16.2f;
	public float res_854x480=16.2f;
	public float res_1024x600=16.2f;
	public float res_1280x800=16.2f;
	public float res_3x2=16.2f;
	

	// Use this for initialization
	void Start () {
		float sizeAspectD=camera.aspect;
		string sizeAspect=sizeAspectD.ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
		if(sizeAspect=="1.7"){ 
			//  16/10
			camera.orthographicSize=16f;
		}else if(sizeAspect=="1.8"){ 

			camera.orthographicSize=15.5f;
		}else if(sizeAspect=="1.6"){ 

			camera.orthographicSize=16f;
		}else if(sizeAspect=="1.5"){ 

			camera.orthographicSize=17f;
		}else{ 

			camera.orthographicSize=16f;
		}
		
		
		//get MUIgetEvents components, look If Canuse acceleration then set it to true and disable Renderer
		//list gameobjects that can accelerate
		if(useInputAccelerationToMove){
				foreach(GameObject MUICommand in MUICommands){
					
					if(MUICommand.GetComponent<getMUIEvents>().canUseAcceleration){
							MUICommand.GetComponent<getMUIEvents>().useAccelerationToMove=true;
							MUICommand.GetComponent<Renderer>().enabled=false;
							
							MUIObjectUseAcceleration.Add(MUICommand);
					}
				}
		}
		
		//every second
		InvokeRepeating("sendMouseExitCleaner",1f,1f);//1s repeat rate after 1 seconds
	}

	//scans the array position in a second interval and resets the buttons still having debug
	void sendMouseExitCleaner ()
	{
		
		if(Input.touchCount==0){
			foreach(GameObject MUICommand in MUICommands){
				if(MUICommand!=null){
					MUICommand.SendMessage("OnMouseExitMOBILE",Input.touchCount,SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.BB10Player){
			
			Ray castPoint;
			RaycastHit hit;
			
			//Check only MUICommands on same layer
			if(useInputAccelerationToMove){
				foreach(GameObject t in MUIObjectUseAcceleration){
					//count the number foreach container and send it
					//No necesita ser send message el gotAccelerationData ya que chequee antes por el getMUIEvent
					t.SendMessage("gotAccelerationData",Input.acceleration);
				}
			}
			
			
			foreach(Touch touched in Input.touches){
				if(touched.phase==TouchPhase.Ended){
					castPoint=camera.ScreenPointToRay(touched.position);
					if( Physics.Raycast(castPoint, out hit) ){
						if(hit.transform.gameObject.layer==MUICommandLayer){
							hit.transform.gameObject.SendMessage("OnMouseExitMOBILE",Input.touchCount);
						}
						
					}
					
				}else if(touched.phase==TouchPhase.Canceled){
					
					castPoint=camera.ScreenPointToRay(touched.position);
					if( Physics.Raycast(castPoint, out hit) ){
						if(hit.transform.gameObject.layer==MUICommandLayer){
							hit.transform.gameObject.SendMessage("OnMouseExitMOBILE",Input.touchCount);
						}
					}
				}else if(touched.phase==TouchPhase.Stationary){
					//send OnMouseOverMobile to every object touched
					
					castPoint=camera.ScreenPointToRay(touched.position);
					
					if( Physics.Raycast(castPoint, out hit)){
						if(hit.transform.gameObject.layer==MUICommandLayer){
							if(hit.transform.gameObject.GetComponent<getMUIEvents>()._MUICommandButtType==getMUIEvents.MUICommandButtType.stationaryOver){
								hit.transform.gameObject.SendMessage("OnMouseOverMOBILE",Input.touchCount);
							}
						}
					}
					
					
				}else if(touched.phase==TouchPhase.Moved){
					
					castPoint=camera.ScreenPointToRay(touched.position);
					
					if( Physics.Raycast(castPoint, out hit)){
						if(hit.transform.gameObject.layer==MUICommandLayer){
							if(hit.transform.gameObject.GetComponent<getMUIEvents>()._MUICommandButtType==getMUIEvents.MUICommandButtType.moveOver){
								hit.transform.gameObject.SendMessage("OnMouseMovedMOBILE",Input.touchCount);
							}
						}
					}
					
					
				}else if(touched.phase==TouchPhase.Began){
					
					castPoint=camera.ScreenPointToRay(touched.position);
					
					if( Physics.Raycast(castPoint,out hit)){
						if(hit.transform.gameObject.layer==MUICommandLayer ){
							if(hit.transform.gameObject.GetComponent<getMUIEvents>()._MUICommandButtType==getMUIEvents.MUICommandButtType.tapOver){
								hit.transform.gameObject.SendMessage("OnMouseBeganMOBILE",Input.touchCount);
							}
						}
					}
				}
			}
		}
	}
}
