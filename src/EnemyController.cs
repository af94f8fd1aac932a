/*
 * Handles an enemy hitting trigger zones. On "exitpoint" it destroys its own object. On "break" it
 * sets the static CarEnemyMove.speed, which changes the speed of every CarEnemyMove at once.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Rigidbody2D rb;
    [SerializeField]
    private float speedEnemy;
    GameObject currentCar;
    Transform pos;
    int nrAleatoriu;
    float currentID;
    private float Viteza;
    private float speedIncrease = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        
        nrAleatoriu = Random.Range(0, 3);
        rb = GetComponentInChildren<Rigidbody2D>();
        

    }

    // Update is called once per frame
    void Update()
    {
       
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "exitpoint")
        {
            currentID = GetInstanceID(); 
            Destroy(gameObject);
        }
        if(other.tag=="break")
        {
            // CarsSpeed is filled in CarEnemyMove.Start, so a CarEnemyMove must have started
            // before this runs, and its array needs at least two entries.
            CarEnemyMove.speed = CarEnemyMove.CarsSpeed[1];
            Debug.Log("Frana");
        }
    }

}
