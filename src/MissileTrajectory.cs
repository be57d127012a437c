/*
 * Flies a missile by pushing it along its own forward axis every physics step until its timer
 * destroys it; on a hit it spawns an explosion at the first contact, sends ApplyDamage up the
 * struck object's hierarchy and destroys objects carrying the destructible tag.
 */
using UnityEngine;

public class MissileTrajectory : MonoBehaviour
{

      public GameObject explosion;
      public GameObject smoke;
      public GameObject bigExplosion;
      public float damage = 5f;
      public float speedFactor = 200f;
      public float autodestroySec = 10f;
      public string objectDestructibleTag = "destructible";
      void Start()
      {
            Destroy(gameObject, autodestroySec);
      }


      void FixedUpdate()
      {
            print("Yahan aya 1");
            // Force is added every step, so speed keeps growing unless drag limits it.
            rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * speedFactor);
      }




      void OnCollisionEnter(Collision collision)
      {
            print("Yahan aya 1");
            ContactPoint contact = collision.contacts[0];
            Instantiate(explosion, contact.point, Quaternion.identity);
            collision.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
            if (collision.collider.tag == objectDestructibleTag)
            {
                  Instantiate(bigExplosion, collision.gameObject.transform.position, Quaternion.identity);
                  Destroy(collision.gameObject);
            }
      }



}
