/*
 * Runs a garage carousel of four cars. LeftBT and RightBT move the index i between 0 and 3, and
 * each move replaces the displayed model with CarsInGarage[i]. Ownership flags for cars 1 to 3
 * come from PlayerPrefs, and Update decides every frame which buy button or the Owned button shows
 * for the current car. Whenever Owned is showing, InUseButton at once swaps it for the In Use
 * button and makes masini[i] the active car. The buy handlers charge one coin into the saved
 * "TotalCoins", save the ownership flag and switch the active car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoveCarsInGarage : MonoBehaviour
{
    [SerializeField]
    private Text MoneyText;
    [SerializeField]
    private GameObject[] CarsInGarage;
    [SerializeField]
    private Transform SpawnGaragePosition;
    [SerializeField]
    private Transform PriceButtonsPosition;
    [SerializeField]
    private GameObject[] BuyButtons;
    [SerializeField]
    private GameObject OwnedButtton;
    [SerializeField]
    private GameObject[] masini;
    [SerializeField]
    private GameObject InUseBT;
    [SerializeField]
    private Text NotEnoughMoneyText;
    /// <summary>
    /// 1 once bought, loaded from "Masina1", "Masina2" and "Masina3"; car 0 has no flag and counts
    /// as owned.
    /// </summary>
    int Masina1;
    int Masina2;
    int Masina3;
    /// <summary>
    /// Set by the buy handlers so that Update stops showing that car's buy button during this
    /// visit.
    /// </summary>
    bool pressed1100;
    bool pressed800;
    bool pressed500;
    GameObject masinaSelectata;
    GameObject NowButton;
    GameObject CarSelected;
    /// <summary>
    /// Carousel index, kept between 0 and 3 by LeftBT and RightBT.
    /// </summary>
    private int i;
    // Start is called before the first frame update
    void Start()
    {
        MoneyText.text = "Money: "+ PlayerPrefs.GetInt("TotalCoins",CarController.Coins).ToString();
        Masina1 = PlayerPrefs.GetInt("Masina1");
        Masina2 = PlayerPrefs.GetInt("Masina2");
        Masina3 = PlayerPrefs.GetInt("Masina3");
        // i is 0 here, so the first car is on display at start.
        CarSelected = Instantiate(CarsInGarage[i], SpawnGaragePosition);
        // masini[0] is active and all others are hidden, so exactly one car is in use from the
        // start.
        masinaSelectata = masini[0];
        masini[0].SetActive(true);
        for (int j = 1; j < masini.Length; j++)
       {
           masini[j].SetActive(false);
       }
    }

    // Update is called once per frame
    void Update()
    {
        MoneyText.text = "Money: " + PlayerPrefs.GetInt("TotalCoins",CarController.Coins).ToString();
        // Car 0 is always owned, so it gets the Owned button.
        if (i == 0)
        {
            BuyButtons[i].SetActive(false);
            OwnedButtton.SetActive(true);
        }
        // The buy button for car i is BuyButtons[i - 1]; at i = 1, BuyButtons[0] is shown.
        if(i == 1 && pressed500 == false && Masina1 == 0)
        {
            BuyButtons[i].SetActive(false);
            OwnedButtton.SetActive(false);
            BuyButtons[i-1].SetActive(true);
        }
        if (i == 2 && pressed800 == false && Masina2==0)
        {
            OwnedButtton.SetActive(false);
            BuyButtons[i].SetActive(false);
            BuyButtons[i-2].SetActive(false);
            BuyButtons[i-1].SetActive(true);
        }
        // At i = 3, BuyButtons[2] is shown and BuyButtons[1], left over from car 2, is hidden.
        if(i==3 && pressed1100 == false && Masina3==0)
        {
            OwnedButtton.SetActive(false);
            BuyButtons[i-2].SetActive(false);
            BuyButtons[i - 1].SetActive(true);
        }
        // An owned car, like car 0, hides the buy buttons and shows Owned, so it is put in use.
        if ((i == 1 && Masina1 == 1) || (i == 2 && Masina2 == 1) || (i == 3 && Masina3 == 1))
        {
            for (int j = 0; j < BuyButtons.Length; j++)
            {
                BuyButtons[j].SetActive(false);
            }
            OwnedButtton.SetActive(true);
        }
        // Owned is swapped for In Use in the same frame, so browsing to an owned car makes it the
        // active car without a press.
        if(OwnedButtton.activeInHierarchy)
        {
            InUseButton();
        }
    }

    public void InUseButton()
    {
        OwnedButtton.SetActive(false);
        InUseBT.SetActive(true);
        masinaSelectata.SetActive(false);
        // masini must follow the same order as CarsInGarage, since both are indexed by i.
        masinaSelectata = masini[i];
        masinaSelectata.SetActive(true);
    }
    public void Buy500BT()
    {
        // The check and the charge are both 1 coin, whatever the handler's name.
        if (CarController.Coins >= 1)
        {
            pressed500 = true;
            Debug.Log(PlayerPrefs.GetInt("TotalCoins"));
            // Only the saved balance changes; the static CarController.Coins is left as it was
            // until CarController.Start reloads it from this key.
            PlayerPrefs.SetInt("TotalCoins", CarController.Coins - 1);
            Masina1 = 1;
            PlayerPrefs.SetInt("Masina1", Masina1);
            masinaSelectata.SetActive(false);
            masinaSelectata = masini[1];
            masinaSelectata.SetActive(true);
            BuyButtons[0].SetActive(false);
            OwnedButtton.SetActive(true);
        }
        else
        {
            StartCoroutine(NotEnoughMoneyTextt());
        }
    }
    public void Buy800BT()
    {
        if (CarController.Coins >= 1)
        {
            pressed800 = true;
            Debug.Log(PlayerPrefs.GetInt("TotalCoins"));
            PlayerPrefs.SetInt("TotalCoins", CarController.Coins - 1);
            Masina2 = 1;
            PlayerPrefs.SetInt("Masina2", Masina2);
            masinaSelectata.SetActive(false);
            masinaSelectata = masini[2];
            masinaSelectata.SetActive(true);
            BuyButtons[1].SetActive(false);
            OwnedButtton.SetActive(true);
        }
        else
        {
            StartCoroutine(NotEnoughMoneyTextt());
        }
    }
    public void Buy1100BT()
    {
        if (CarController.Coins >= 1)
        {
            pressed1100 = true;
            Debug.Log(PlayerPrefs.GetInt("TotalCoins"));
            PlayerPrefs.SetInt("TotalCoins", CarController.Coins - 1);
            Masina3 = 1;
            PlayerPrefs.SetInt("Masina3", Masina3);
            masinaSelectata.SetActive(false);
            masinaSelectata = masini[3];
            masinaSelectata.SetActive(true);
            BuyButtons[2].SetActive(false);
            OwnedButtton.SetActive(true);
        }
        else
        {
            StartCoroutine(NotEnoughMoneyTextt());
        }
    }


    public void LeftBT()
    {
        if(i!=0)
        {
            // The old model is destroyed before the new one is made, so only one sits under the
            // spawn point.
            Destroy(CarSelected);
            i--;
            CarSelected = Instantiate(CarsInGarage[i], SpawnGaragePosition);
        }
    }
    public void RightBT()
    {
        // The upper bound of 3 needs CarsInGarage to hold at least four cars.
        if(i!=3)
        {
            Destroy(CarSelected);
            NowButton = BuyButtons[i];
            i++;
            CarSelected = Instantiate(CarsInGarage[i], SpawnGaragePosition);
        }
    }
    IEnumerator NotEnoughMoneyTextt()
    {
        // The message shows for 3 seconds.
        NotEnoughMoneyText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3);
        NotEnoughMoneyText.gameObject.SetActive(false);
        yield return null;
    }
}
