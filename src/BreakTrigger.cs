using UnityEngine;

public class BreakTrigger : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// On entering or staying in this trigger, the parent enemy copies the other enemy's speed.
    /// Both must carry EnemyMover.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "enemy")
        {
            GetComponentInParent<EnemyMover>().enemySpeed = other.GetComponent<EnemyMover>().enemySpeed;
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "enemy")
        {
            GetComponentInParent<EnemyMover>().enemySpeed = other.GetComponent<EnemyMover>().enemySpeed;
        }
    }
}
