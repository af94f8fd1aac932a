using UnityEngine;

public class CarEnemyMove : MonoBehaviour
{
    /// <summary>
    /// Static, so every enemy using this script shares one speed and a single change retimes them
    /// all.
    /// </summary>
    public static float speed = 100f;
    private Rigidbody2D rb;
    [SerializeField]
    private float[] carsSpeed;
    public static float[] CarsSpeed;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        CarsSpeed = carsSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        for(int i=0; i<=carsSpeed.Length; i++)
        {
        }
       
        rb.velocity = Vector2.up * speed * Time.fixedDeltaTime;
        
    }

   
}
