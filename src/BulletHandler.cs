/*
 * Steers an enemy projectile toward the player every frame and reacts to what it hits. Start finds
 * the health bar and the Player-tagged AirCraftHandler that Update and OnCollisionEnter rely on,
 * and schedules self-destruction. On a hit with the player collider, Shake lifts the camera,
 * health drops and the warning control may start punching. Every collision except one with Jet
 * spawns an explosion and sends ApplyDamage upward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletHandler : MonoBehaviour
{

    public GameObject explosion;
    public GameObject smoke;
    AirCraftHandler player;
    public HealthBar healthBar;

    public bool isBullet;
    public bool isfollow;

    public float damage = 1f;
    public float speedFactor = 5000;
    public float autodestroySec = 10f;
    public string objectDestructibleTag = "EnemyTarget";

    public float duration = 0.50f;
    public float magnitude = 0.50f;
    public new Camera camera;

    // Use this for initialization
    void Start()
    {
        if (GameObject.Find("HealthBar"))
        {
            healthBar = GameObject.Find("HealthBar").GetComponent<HealthBar>();
        }
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<AirCraftHandler>();

        // The projectile is removed after autodestroySec seconds even if it never hits anything.
        Destroy(gameObject, autodestroySec);
    }
    void Update()
    {
        if (GameConstants.isGameOver) return;

        // The int overload excludes the upper bound, so at level 4 the offset is 0 to 19. It is
        // re-rolled every frame, so the aim jitters.
        int rand = Random.Range(0, (24 - GameConstants.levelNo));  // 24 -variousspeed
        Debug.Log("Random .....................rand " + rand);

        // The same offset is subtracted from all three axes, so the target sits diagonally below
        // the player.
        Vector3 move = new Vector3(player.transform.position.x - rand, player.transform.position.y - rand, player.transform.position.z - rand);
        transform.position = Vector3.MoveTowards(transform.position, move, 1000 * Time.deltaTime);


    }
    void OnCollisionEnter(Collision collision)
    {
        ContactPoint contact = collision.contacts[0]; 

        if (collision.collider.name == "Jet") return;

        if (collision.collider.tag == "PlayerCollider")
        {

            player.StartCoroutine(Shake());

            // The check runs before damage is applied, so the looping punch starts only on the hit
            // that leaves full health.
            if (healthBar.CurrentHealth == healthBar.MaxHealth)
            {
                iTween.PunchPosition(player.ControlShiftButton, iTween.Hash("x", 0.2f, "time", 1, "delay", 0.4f, "looptype", "loop", "easetype", iTween.EaseType.easeOutQuad));
            }
            player.DoDamage();
            healthBar.CurrentHealth -= damage;
            healthBar.gameCalculation();
        }

        Instantiate(explosion, contact.point, Quaternion.identity);  // pos rotation

        collision.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);

        // A destructible target is removed after one second. Otherwise the projectile removes
        // itself only when isBullet is set.
        if (collision.collider.tag == objectDestructibleTag)
        {
            Destroy(collision.gameObject, 1f);
        }
        else if (isBullet)
        {
            Destroy(gameObject);
        }
    }
    IEnumerator DestroyObjects()
    {
        yield return new WaitForSeconds(2);  
    }
    IEnumerator Shake()
    {
        //screenshake
        float elapsed = 0.0f;
        var shakeAltittude = 2.0f;

        var cameraPosition = Camera.main.transform;

        // When AttackInsideCamera is enabled, the lift grows from 2 to 8 units.
        if (GameObject.Find("AttackInsideCamera").GetComponent<Camera>().enabled)
        {
            shakeAltittude = 8.0f;
        }

        Vector3 originalCamPos = cameraPosition.position;

        while (elapsed < duration)
        {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map value to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            float y = Random.value * 2.0f - 1.0f;
            x *= magnitude * damper;
            y *= magnitude * damper;

            cameraPosition.position = new Vector3(originalCamPos.x, originalCamPos.y + shakeAltittude, originalCamPos.z);

            yield return null;
        }

        // Restores the position that was saved before the loop, so the camera ends where it
        // started.
        cameraPosition.position = originalCamPos;
    }
}
