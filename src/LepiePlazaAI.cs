/*
 * Makes a background character wander. A coroutine loops forever: it walks in a random flat
 * direction for a few seconds, then stops and dances for a few seconds. Each instance gets its own
 * random walking speed at start, and touching a wall picks a new heading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LepiePlazaAI : MonoBehaviour
{
    [SerializeField]
    private Rigidbody airi;
    [SerializeField]
    private LepieDanceTest pied;

    private Vector3 direction;

    private float speed = 2;

    public void Start()
    {
        speed = Random.Range(2.0f, 9.0f);
        StartCoroutine(WanderRoutine());
    }

    private IEnumerator WanderRoutine()
    {
        // t counts the seconds walked in the current cycle and is reset before each walk.
        float t = 0;
        int walkTime = 0;
        while (true)
        {
            // Integer Random.Range excludes the maximum, so walkTime is 6 to 9. The dance pick
            // is likewise 201 to 234, and the wait is 2 or 3 seconds.
            walkTime = Random.Range(6, 10);
            t = 0;
            pied.SetRepeat(3004);
            direction = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f));
            direction.Normalize();
            while (t < walkTime)
            {
                // Velocity is set again every frame, so a direction changed by a collision takes
                // effect on the next frame.
                airi.velocity = direction * speed;
                transform.LookAt(transform.position + direction);
                t += Time.deltaTime;
                yield return null;
            }
            pied.SetRepeat(Random.Range(201, 235));
            airi.velocity = Vector3.zero;
            yield return new WaitForSeconds(Random.Range(2, 4));
        }
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Wall"))
        {
            direction = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f));
        }
    }
}
