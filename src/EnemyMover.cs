using UnityEngine;

public class EnemyMover : MonoBehaviour
{
    Rigidbody2D rb;
    public float enemySpeed = 40f;
    /// <summary>
    /// Static and shared by all enemies. Any one leaving a safepoint sets it true, even if another
    /// is still inside.
    /// </summary>
    public static bool IsFree = true;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

    }

    // Update is called once per frame
    void Update()
    {
        // The velocity is scaled by the 0.02 s physics step, so enemySpeed 40 gives 0.8 units per
        // second at any frame rate.
        rb.velocity = Vector2.up * enemySpeed * Time.fixedDeltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "exitpoint")
        {
            Destroy(gameObject);
            // Keeps SpawnEnemyManager.CarsOnScreen in step with the cars still alive.
            SpawnEnemyManager.CarsOnScreen--;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "safepoint")
        {
            IsFree = false;
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "safepoint")
        {
            IsFree = true;
        }
    }

}
