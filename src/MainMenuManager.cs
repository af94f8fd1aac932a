/*
 * Runs the main menu: it shows the selected car's image and the saved money, and loads the garage
 * or the selected car's game scene. Each frame it applies a car switch made in the garage. A
 * rewarded ad can add money.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private GameObject[] MainCarsIMG;

    void Awake()
    {
        // The stored selection directly indexes MainCarsIMG, so it must be within the array.
        MainCarsIMG[PlayerPrefs.GetInt("masinaSelectata")].SetActive(true);
    }
    void Start()
    {
        
    }

    void Update()
    {

        moneyText.text = "" + PlayerPrefs.GetInt("totalMoney");

        // Hides the image for the previous car, aux, then shows the new one and clears the flag so
        // the swap happens once.
        if (GarageManager.changed)
        {
            MainCarsIMG[GarageManager.aux].SetActive(false);
            MainCarsIMG[PlayerPrefs.GetInt("masinaSelectata")].SetActive(true);
            GarageManager.changed = false;
        }
    }
    public void PlayADMoney()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleAdResults;
        Advertisement.Show("rewardedVideo", options);

    }
    /// <summary>
    /// Only a finished ad adds 200 saved money; skipped or failed ads only log.
    /// </summary>
    void HandleAdResults(ShowResult result)
    {
        switch(result)
        {
            case ShowResult.Finished:
                PlayerPrefs.SetInt("totalMoney",PlayerPrefs.GetInt("totalMoney")+200);
            break;
            case ShowResult.Skipped:
                Debug.Log("A dat skip");
            break;
            case ShowResult.Failed:
                Debug.Log("Failed");
            break;
        }
    }
    public void QuitBT()
    {

        Application.Quit();

    }
    public void PlayBT()
    {
        moneyText.text = "" + PlayerPrefs.GetInt("totalMoney");

        Destroy(GameManager.instance);
        // The scene is chosen from GarageManager.sceneNames using the stored car index.
        SceneManager.LoadScene(GarageManager.sceneNames[PlayerPrefs.GetInt("masinaSelectata")]);
    }
    public void GarageBT()
    {
        SceneManager.LoadScene("Garage");

    }
}
