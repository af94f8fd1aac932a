/*
 * Runs the garage screen, where the player previews five cars, buys them with saved money and
 * picks one to drive. Ownership, money and the chosen car are kept in PlayerPrefs, so they persist
 * and are read by the menu and game scenes. Awake swaps the buy button for a use button on each
 * owned car. Start resets the preview and the selection to car 0. The button handlers then change
 * the preview, buy a car, or select one for driving. Selecting a car also sets the static changed
 * and aux fields, which MainMenuManager reads to swap its car image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour
{
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private GameObject NoMoneyIMG;
    [SerializeField]
    public int[] carsOwned;
    [SerializeField]
    private GameObject[] carsInView;
    [SerializeField]
    private GameObject[] buyButtons;
    [SerializeField]
    private GameObject[] useButtons;
    [SerializeField]
    private GameObject[] usingButtons;

    /// <summary>
    /// Index of the car model shown in the preview, starting at 0.
    /// </summary>
    int masinaSelectata;                               
    /// <summary>
    /// isCarOwned, CarCost and carName are parallel arrays indexed by car number 0 to 4, and each
    /// carName entry is the PlayerPrefs key that holds 1 once that car is bought.
    /// </summary>
    int[] isCarOwned = {1,0,0,0,0};
    int[] CarCost = {0,500,750,1100,1450};
    string[] carName = { "masina0", "masina1", "masina2", "masina3", "masina4" };

    int i;

    int index2;
    /// <summary>
    /// Indexed by the stored "masinaSelectata" value to choose which game scene to load, from
    /// MainMenuManager and ReplayManager.
    /// </summary>
    public static string[] sceneNames = { "_0PickUp", "_1MuscleCar","_2Audi","_3Camaro","_4Viper"};

    private void Awake()
    {
        // The loop runs to buyButtons.Length but also indexes carName and useButtons, so neither
        // may be shorter than buyButtons.
        for (int i = 0; i < buyButtons.Length; i++)
          {
              if (PlayerPrefs.GetInt(carName[i]) == 1)
              {
                  buyButtons[i].SetActive(false);
                  useButtons[i].SetActive(true);
              }
          }
    }

    void Start()
    {
        moneyText.text = "" + PlayerPrefs.GetInt("totalMoney");
        carsInView[0].SetActive(true);
        masinaSelectata = 0;
        // Each time the garage opens, the stored selection goes back to car 0 until a use button
        // is pressed.
        PlayerPrefs.SetInt("masinaSelectata", masinaSelectata);

        Debug.Log(PlayerPrefs.GetInt("masinaSelectata"));

        index2 = 0;

        // Car 0 is saved as owned on every load, so the buy check in buyButtonIndex never lets it
        // be bought.
        carsOwned[0] = 1;
        PlayerPrefs.SetInt(carName[0], carsOwned[0]);
        carsOwned[0] = PlayerPrefs.GetInt(carName[0]);
    }
    private void Update()
    {
        moneyText.text = "" + PlayerPrefs.GetInt("totalMoney");
        Debug.Log(PlayerPrefs.GetInt("masinaSelectata"));
    }

    public void masinaIndex(int index)
    {
        // The old model is hidden before the new one is shown, so only one car is visible; index
        // must be within carsInView.
        carsInView[masinaSelectata].SetActive(false);

        carsInView[index].SetActive(true);

        masinaSelectata = index;
    }
    public void buyButtonIndex(int index)
    {
       // Example: with 600 saved money and car 1 (cost 500) not yet owned, money drops to 100 and
       // "masina1" is saved as 1.
       if(PlayerPrefs.GetInt("totalMoney") >=CarCost[index] &&PlayerPrefs.GetInt(carName[index])==0)
       {
           PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney")- CarCost[index]);
            
            isCarOwned[index] = 1;
            PlayerPrefs.SetInt(carName[index], isCarOwned[index]);
            
            buyButtons[index].SetActive(false);
            useButtons[index].SetActive(true);
       }
       else if(PlayerPrefs.GetInt("totalMoney")< CarCost[index])
       {
           StartCoroutine(NotEnoughMoneyTextt());
       }
    }
    /// <summary>
    /// changed and aux pass a selection switch to MainMenuManager, which hides image aux, shows the
    /// new choice and clears changed.
    /// </summary>
    public static bool changed = false;
    public static int aux;
    public void useButtonIndex(int index)
    {
        
        useButtons[index].SetActive(false);
        // Every owned car is reset to show "use" before index is marked "using", so only one car
        // shows as selected.
        for(int i=0;i<usingButtons.Length;i++)
        {
            if (PlayerPrefs.GetInt(carName[i]) == 1)
            {
                
                usingButtons[i].SetActive(false);
                useButtons[i].SetActive(true);

            }
        }
        usingButtons[index].SetActive(true);
        
        aux = PlayerPrefs.GetInt("masinaSelectata");
        PlayerPrefs.SetInt("masinaSelectata", index);
        changed = true;
    }
    IEnumerator NotEnoughMoneyTextt()
    {
        NoMoneyIMG.SetActive(true);
        yield return new WaitForSeconds(3);
        NoMoneyIMG.SetActive(false);
        yield return null;
    }

    public void BackButton()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
}
