/*
 * Sends isFlying up the object hierarchy: any collider except one tagged missile entering this
 * trigger sends false, and leaving it sends true, so missiles never change the state.
 */
using UnityEngine;

public class BBTrigerCheckOnFly : MonoBehaviour
{

      // Use this for initialization
      void Start()
      {

      }
      void OnTriggerEnter(Collider other)
      {
            if (other.tag == "missile")
            {
                  return;
            }
            gameObject.SendMessageUpwards("isFlying", false);
      }

      void OnTriggerExit(Collider other)
      {
            if (other.tag == "missile")
            {
                  return;
            }
            gameObject.SendMessageUpwards("isFlying", true);
      }

}
