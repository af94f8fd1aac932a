/*
 * Drives the player car and keeps score and coins for a run, all gated by the GameManager.instance
 * flags GameStarted and GameOver. While the game runs, Update turns phone tilt into sideways
 * velocity, and a self-restarting coroutine adds 30 points every 2 seconds and saves a new high
 * score. When the game is over, Update pushes the car downward and pays out score divided by 10
 * into the static Coins once. That balance is saved under "TotalCoins" and is shared with the
 * garage classes that read and write it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class CarController : MonoBehaviour
{
    [Range(0.5f, 20)]
    public float dirSpeed = 0.5f;
    [SerializeField]
    private float moveSpeed = 2f;
    private Rigidbody2D rb;
    private bool pressedAcceleration;
    private bool pressedBreak;
    /// <summary>
    /// One-shot guard for the game-over payout: 0 until the payout runs, then 1, and only set to 0
    /// again in Start.
    /// </summary>
    private int k;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text coinsText;
    [SerializeField]
    private Text MainCoinText;
    [SerializeField]
    private Text highScoreText;
    [SerializeField]
    private GameObject GarageMenu;
    [SerializeField]
    private GameObject MainMenu;
    /// <summary>
    /// Static balance shared with CarSelector and MoveCarsInGarage; it is loaded from "TotalCoins"
    /// in Start and saved back after each change made here.
    /// </summary>
    public static int Coins;
    int CoinToAdd;
    int scoreNr;
    public static CarController forScore;
    public int ScoreNr
    {
        get
        {
            return scoreNr;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        scoreText.text = "Score: " + scoreNr;
        highScoreText.text = "HighScore: " + PlayerPrefs.GetInt("HighScore", 0).ToString();
        // The fallback is Coins itself, so when no saved key exists the current static value is
        // kept.
        Coins = PlayerPrefs.GetInt("TotalCoins", Coins);
        MainCoinText.text = "" + PlayerPrefs.GetInt("TotalCoins", Coins);
        // The coroutine restarts itself after each wait, so scoring keeps ticking every 2 seconds
        // for as long as this object lives.
        StartCoroutine(scoreIncrease());
        k = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame so that purchases saved by the garage scripts show up at once.
        MainCoinText.text = "" + PlayerPrefs.GetInt("TotalCoins", Coins);
        float moveByX = Input.acceleration.x;

        if (!GameManager.instance.GameStarted)
        {
            scoreText.gameObject.SetActive(false);
            coinsText.gameObject.SetActive(false);
        }
        else
        {
            scoreText.gameObject.SetActive(true);
            coinsText.gameObject.SetActive(true);
        }

        if(!GameManager.instance.GameOver && GameManager.instance.GameStarted)
        {
            if (moveByX >= -0.15f && moveByX <= 0.15f)
            {
                moveByX = 0;
            }
            else
            {
                rb.velocity = (new Vector2(moveByX * dirSpeed, 0));
            }
            // Sideways speed is tilt times dirSpeed, with tilt inside plus or minus 0.15 taken as
            // level; tilt 0.4 with dirSpeed 5 gives 2 units per second, with no vertical motion.
            rb.velocity = (new Vector2(moveByX * dirSpeed, 0));
        }
        else if(GameManager.instance.GameOver)
        {
            // Because this runs every frame while the game is over, a fresh downward impulse is
            // added each frame.
            rb.AddForce(-Vector2.up, ForceMode2D.Impulse);
        }
        // Update keeps running after game over, so the check on k is what limits the payout to a
        // single time.
        if(GameManager.instance.GameOver && k==0 && GameManager.instance.GameStarted)
        {
            k++;
            // Integer division drops the remainder: a score of 95 pays 9 coins, and a score under
            // 10 pays nothing.
            CoinToAdd = (scoreNr) / 10;
            coinsText.text = "Earned: "+ ((scoreNr) / 10).ToString();
            coinsText.gameObject.SetActive(true);
            TotalCoins();
        }
 
    }

    IEnumerator scoreIncrease()
    {
        yield return new WaitForSeconds(2);
        if (!GameManager.instance.GameOver && GameManager.instance.GameStarted)
        {
            scoreNr = scoreNr+30;
            // A stored high score of 0 or one already reached turns the score text red, and it
            // stays red for the rest of the run.
            if (scoreNr < PlayerPrefs.GetInt("HighScore"))
            {
                scoreText.text = "Score: " + scoreNr;
                HighScoreText();
            }
            else
            {
                scoreText.color = Color.red;
                scoreText.text = "Score: " + scoreNr;
                HighScoreText();

            }
        }
        // A new copy starts whether or not the game is running, so the loop also waits through
        // menus and game over.
        StartCoroutine(scoreIncrease());
    }
    /// <summary>
    /// These take the price from the static Coins and save the balance.
    /// </summary>
    public void Cumparare500()
    {
        Coins -= 500;
        PlayerPrefs.SetInt("TotalCoins", Coins);
    }
    public void Cumparare800()
    {
        Coins -= 800;
        PlayerPrefs.SetInt("TotalCoins", Coins);
    }
    public void Cumparare1100()
    {
        Coins -= 1100;
        PlayerPrefs.SetInt("TotalCoins", Coins);
    }
    void HighScoreText()
    {
            // Only a strictly greater score is saved, so tying the record writes nothing.
            if (scoreNr > PlayerPrefs.GetInt("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", scoreNr);
                highScoreText.text = "HighScore: " + scoreNr.ToString();
            }
    }
    void TotalCoins()
    {
         // The earned coins are added to the shared static balance and saved at once.
         Coins += CoinToAdd;
        PlayerPrefs.SetInt("TotalCoins", Coins);
       coinsText.text = "Earned: " + CoinToAdd.ToString();
    }



    public void GarageBT()
    {
        MainMenu.SetActive(false);
        // Opening the garage also shows the balance text.
        MainCoinText.gameObject.SetActive(true);
        GarageMenu.SetActive(true);
    }
    public void BackBT()
    {
        MainMenu.SetActive(true);
        GarageMenu.SetActive(false);
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Any contact with an object tagged "enemy" ends the game.
        if (other.gameObject.tag == "enemy")
        {
            GameManager.instance.GameIsOver();
        }
    }


}
