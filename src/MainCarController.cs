/*
 * Drives the player's car in a vertical endless run and keeps its score, speed and distance in
 * static fields that other scenes and spawners read. Update turns speed-button flags and phone
 * tilt into a Rigidbody2D velocity. It raises or lowers CurrentSpeed in timed steps and nudges
 * SpawnEnemyManager.timerBeforeSpawn with it. It also runs the no-collision power-up, which forces
 * a high speed for 5 seconds while the car blinks. Hitting an enemy without the power-up saves
 * coins and high score, ends the game, may show an ad and loads the replay menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MainCarController : MonoBehaviour
{
    /// <summary>
    /// These statics outlive the scene, so ReplayManager can show the last run's distance and
    /// score; CurrentSpeed is also read by SpawnEnemyManager to gate spawning.
    /// </summary>
    public static float distanceTravelled = 0;

    [Range(2.0f, 20.0f)]
    public float SpeedXAxis;

    [SerializeField]
    private float MinSpeed;
    [SerializeField]
    private float MaxSpeed;
    [SerializeField]
    private Text carDistance;
    [SerializeField]
    private Text CoinsText;
    [SerializeField]
    private AudioClip CoinSFX;
    [SerializeField]
    private Text ScoreText;


    private AudioSource audioSource;
    private Rigidbody2D rb;
    private Renderer rend;
    private bool pressedAcceleration;
    private bool pressedBreak;
    private float timer;
    private float timerForCollision;
    private float timerForRenderer;
    private float KmPerH;
    private float auxForCurrentSpeed;
    /// <summary>
    /// Set to 0 while the power-up is active, so that when it ends the speed is reset to 100 just
    /// once.
    /// </summary>
    private int k = 1;

    private Vector3 startPosition;

    public static float CurrentSpeed;

    public static float score;
    private float HighScore;
        

    void Start()
    {

        audioSource = GetComponent<AudioSource>();

        startPosition = transform.position;
        rend = GetComponent<Renderer>();
        rb = GetComponent<Rigidbody2D>();

        CurrentSpeed = MinSpeed;
        // Reset here because the static values outlive the scene.
        distanceTravelled = 0;
        CoinManager.CoinsMadeInGame = 0;
    }

    void Update()
    {

        if(CurrentSpeed>=125)
        {
            // Straight distance from the start point, updated only at speed 125 or more, so it can
            // stay behind distanceFromStart.
            distanceTravelled = Vector3.Distance(startPosition, transform.position);
        }

        float distanceFromStart = Vector3.Distance(startPosition, transform.position);

        CoinsText.text = "" + CoinManager.CoinsMadeInGame;

        // Example: 50 units from the start gives a score of 100.
        score = (int)(distanceFromStart * 2);

        if(CurrentSpeed <370)
        {
            ScoreText.color = Color.white;
            ScoreText.text = "" + score.ToString(); 
        }
        else
        {
            ScoreText.color = Color.green;
            // The extra point is not cumulative, since score is recomputed from distance each
            // frame; at 370 or more the example above shows 101.
            score++;
            ScoreText.text = "" + score.ToString();
        }
        

        // The high score is saved on each frame it is beaten, with 0 as the default when none
        // exists.
        if(score > PlayerPrefs.GetFloat("HighScore",0))
        {
            PlayerPrefs.SetFloat("HighScore", score);
        }

        carDistance.text = "" + distanceTravelled.ToString("0.0");

        // Vertical speed is scaled by the 0.02 s physics step, so CurrentSpeed 100 gives 2 units
        // per second at any frame rate.
        rb.velocity = Vector2.up * CurrentSpeed * Time.fixedDeltaTime;

        float h = Input.GetAxis("Horizontal");

        rb.velocity= new Vector2(h*SpeedXAxis, CurrentSpeed*Time.fixedDeltaTime);


        // This tilt-based assignment is the last one this frame, so it decides the horizontal
        // velocity and replaces the keyboard-axis value set just above.
        float tilt = Input.acceleration.x;

        // Tilt within 0.05 either way counts as level, so small hand shake does not steer.
        if(tilt>=-0.05f && tilt <= 0.05f)
        {
            rb.velocity = new Vector2(0,CurrentSpeed*Time.fixedDeltaTime);
        }
        else
        rb.velocity= new Vector2(tilt*SpeedXAxis, CurrentSpeed*Time.fixedDeltaTime);



       

        if (pressedAcceleration)
        {
            timer += Time.deltaTime;
            // Speed rises by 10 every 0.1 s, and since the check is made before adding, it can end
            // up to 10 above MaxSpeed.
            if (timer >= 0.1f && CurrentSpeed <= MaxSpeed)
            {
                CurrentSpeed += 10;
                timer = 0;
            }
            // Because the block above resets timer, this only runs on frames where speed is
            // already above MaxSpeed; it shortens the enemy spawn interval, down to about 0.5.
            if(timer >=0.1f && SpawnEnemyManager.timerBeforeSpawn >0.5f)
            {
                   SpawnEnemyManager.timerBeforeSpawn-=0.0055f;
            }

        }
        else
        {
            if (!pressedAcceleration && !pressedBreak)
            {
                timer +=Time.deltaTime;
                // With no button held the car coasts down by 5 every 0.15 s.
                if(timer>=0.15f && CurrentSpeed >=MinSpeed)
                {
                    CurrentSpeed-=5;
                    timer=0;
                }
                // timer is not reset here, so 0.007 is added on every frame while timer lies
                // between 0.1 and 0.15 s, lengthening the spawn interval toward 3.
                if(timer>=0.1f && SpawnEnemyManager.timerBeforeSpawn <3)
                {
                    SpawnEnemyManager.timerBeforeSpawn +=0.007f;
                }
            }

            if(pressedBreak)
            {
                timer +=Time.deltaTime;
                // Braking drops speed by 27 every 0.055 s, much faster than coasting.
                if(timer>=0.055f && CurrentSpeed >=MinSpeed)
                {
                    CurrentSpeed-= 27;
                    timer = 0;
                }
                if(timer>=0.1f && SpawnEnemyManager.timerBeforeSpawn <3)
                {
                    SpawnEnemyManager.timerBeforeSpawn +=0.015f;
                }
            }
        }

       if (NoCollisionPowerRotation.isNoCollisionPower == false)
        {
            auxForCurrentSpeed= ((MinSpeed+MaxSpeed)/2);
        }

        // While the power-up is on, speed is held at 700 for 5 s, and timerForRenderer makes a 1 s
        // blink cycle with the car hidden for its second half.
        if (NoCollisionPowerRotation.isNoCollisionPower == true)
        {
            k=0;
            CurrentSpeed = 700;
            timerForCollision += Time.deltaTime; 
                
            if (timerForCollision >= 5)
            {
                timerForRenderer += Time.deltaTime;
             
                NoCollisionPowerRotation.isNoCollisionPower =false;
                timerForCollision = 0;
            }

            timerForRenderer += Time.deltaTime;

            if(timerForRenderer >=0.5f)
            {
                rend.enabled = false;
            }
            if(timerForRenderer >=1)
            {
                rend.enabled = true;
                timerForRenderer =0;
            }
        }
        else
        {
            rend.enabled = true;
            // Runs once after the power-up ends, because k returns to 1.
            if(k==0)
            {
                CurrentSpeed =100;
                k=1;
            }
        }
    }


    private void OnTriggerEnter2D(Collider2D other)
    {      
        if(other.gameObject.tag == "coin" && gameObject.tag =="Player")
        {
            audioSource.PlayOneShot(CoinSFX);
           
        }
    }

    /// <summary>
    /// With the power-up active an enemy's collider is switched off so the car passes through;
    /// otherwise the collider is turned back on and an enemy hit ends the run.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {

            if (other.gameObject.tag == "enemy" && NoCollisionPowerRotation.isNoCollisionPower == true)
            {
                other.collider.enabled = false; 
            }
            else if( NoCollisionPowerRotation.isNoCollisionPower == true && other.gameObject.tag == "enemy")
            {
                other.collider.enabled = false;
            }
            else
            {
                other.collider.enabled = true;
                     
                if (other.gameObject.tag == "enemy")
                {
                    // Run coins go both into the static game total and into the saved totalMoney
                    // before the scene changes.
                    GameManager.totalMoneyInGame += CoinManager.CoinsMadeInGame;
                    PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") + CoinManager.CoinsMadeInGame);
                        
                    if(score>PlayerPrefs.GetFloat("HighScore"))
                    {
                        PlayerPrefs.SetFloat("HighScore",score);
                    }
                        
                    GameManager.instance.GameIsOver();
                    if (UnityEngine.Advertisements.Advertisement.IsReady())
                    {
                        UnityEngine.Advertisements.Advertisement.Show();
                    }


                    SceneManager.LoadScene("ReplayMenu");
                        
                }

            }
          
    }

    /// <summary>
    /// Each flag stays set from its ON call until its OFF call, so holding a button keeps
    /// accelerating or braking.
    /// </summary>
    public void AccelerationButtonON()
    {
        pressedAcceleration = true;
    }
    public void AccelerationButtonOFF()
    {
        pressedAcceleration = false;
    }
    public void BreakButtonON()
    {
        pressedBreak = true;
    }
    public void BreakButtonOFF()
    {
        pressedBreak = false;
    }
}
