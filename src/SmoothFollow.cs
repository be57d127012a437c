/*
 * Works as a chase camera. Each LateUpdate it eases its yaw toward the target's yaw plus X and its
 * height toward the target's height plus height. It then places itself distance units behind the
 * target along that yaw and looks at the target.
 */
using System;
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float X;
	public float Y;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
	
	public void SetTarget(Transform target_){
		target = target_;
		
		// Snapping to the target here makes the first following frame start from the target's
		// position.
		transform.position = target.position;
	}
	
	void LateUpdate() {
        // Get the angle and height we should be at.
        if(!target)
            return;

		float wantedRotationAngle = target.eulerAngles.y + X;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damping times deltaTime is the fraction of the gap closed each frame; with
		// rotationDamping 3 at 60 frames a second, each frame closes 5% of the remaining angle.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		// Convert the angle into a rotation.
		var currentRotation = Quaternion.Euler( 0, currentRotationAngle, 0 );
		
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
		// Always look at the target.
		transform.LookAt(target);
	}
}
