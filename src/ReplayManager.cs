/*
 * After a run ends, shows that run's distance, coins and score from static fields left by the game
 * scene, plus the saved high score. Its buttons replay with the selected car or return to the main
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReplayManager : MonoBehaviour
{

    public static bool isReplay = false;
    [SerializeField]
    private Text YourScore;
    [SerializeField]
    private Text distanceText;
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private Text scoreText;

    void Start()
    {
       
        distanceText.text =MainCarController.distanceTravelled.ToString("0.0");

        moneyText.text= "Money earned: " + CoinManager.CoinsMadeInGame.ToString();

        YourScore.text = "" + MainCarController.score;
        scoreText.text = "HighScore: " + PlayerPrefs.GetFloat("HighScore");
    }

    void Update()
    {     
        
    }

    public void ReplayBT()
    {
        // Both buttons set the static isReplay flag before loading a scene.
        isReplay = true;
         Destroy(GameManager.instance);
        SceneManager.LoadScene(GarageManager.sceneNames[PlayerPrefs.GetInt("masinaSelectata")]);
    }
    public void MainMenuBT()
    {
        isReplay = true;
        SceneManager.LoadScene("MainMenuScene");
    }

    
}
