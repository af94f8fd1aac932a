/*
 * Moves this object downward at moveSpeed in FixedUpdate. While the game has started, a coroutine
 * adds 20 every second until moveSpeed passes maxSpeed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldMove : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed;
    [SerializeField]
    private float maxSpeed;
    private bool pressed;
    private Rigidbody2D rb;
    public float MoveSpeed
    {
        get
        {
            return moveSpeed;
        }
    }
    public static WorldMove MainCar;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(SpeedIncrease());

    }
    private void FixedUpdate()
    {
        // In FixedUpdate Time.deltaTime returns the fixed step, so moveSpeed 100 with a 0.02 s
        // step gives 2 units per second.
        rb.velocity = new Vector2(0, -moveSpeed * Time.deltaTime);
    }
    IEnumerator SpeedIncrease()
    {
        if (GameManager.instance.GameStarted)
       {
            // The check runs before adding, so the speed can end above maxSpeed: maxSpeed 100 with
            // moveSpeed 90 ends at 110.
            if (moveSpeed <= maxSpeed)
           {
                moveSpeed = moveSpeed + 20;
           }
       }
       

        yield return new WaitForSeconds(1);
        StartCoroutine(SpeedIncrease());
    }

    
}
