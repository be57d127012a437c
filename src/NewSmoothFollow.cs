/*
 * Keeps the camera a fixed distance behind the target, eases its yaw and height toward the
 * target's each physics step, then aims it at the target; it also offers a coroutine that reloads
 * the current scene after six seconds.
 */
using UnityEngine;
using System.Collections;

// The smooth follow script can be attached to a camera.
// The script will try to follow the player or other scene objects in a smooth way.
[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class NewSmoothFollow : MonoBehaviour
{
      // The target we are following
      public Transform target;
      public GameObject MUIPanel;
      public GameObject MUICompleto;
      // The distance in the x-z plane to the target
      public float distance = 10.0f;
      // the height we want the camera to be above the target
      public float height = 5.0f;
      public float heightDamping = 2.0f;
      public float rotationDamping = 3.0f;
      public AirCraftHandler handler;

      void Start()
      {
            MUIPanel = GameObject.Find("MUI_Panel");
            MUICompleto = GameObject.Find("MUICompleto");

      }

      /// <summary>
      /// Must be started with StartCoroutine for the wait to take effect.
      /// </summary>
      public IEnumerator restartLevel()
      {
            yield return new WaitForSeconds(6f);
            Application.LoadLevel(Application.loadedLevel);
      }

      void FixedUpdate()
      {
            if (!target)
                  return;
            float targetYaw = target.eulerAngles.y;
            float targetHeight = target.position.y + height;
            float cameraYaw = transform.eulerAngles.y;
            float cameraHeight = transform.position.y;
            // Time.deltaTime inside FixedUpdate is the fixed step, so with damping 3 and a 0.02
            // step the camera closes 6 percent of the remaining yaw gap per step.
            cameraYaw = Mathf.LerpAngle(cameraYaw, targetYaw, rotationDamping * Time.deltaTime);
            cameraHeight = Mathf.Lerp(cameraHeight, targetHeight, heightDamping * Time.deltaTime);
            Quaternion currentRotation = Quaternion.Euler(0, cameraYaw, 0);
            // Only yaw and height lag; horizontal position follows the target exactly.
            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * distance;
            transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);
            transform.LookAt(target);
      }
}
