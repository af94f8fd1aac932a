/*
 * Runs car selection in a garage menu: one car in masini is on display at a time, and masina0 to
 * masina4 switch it while hiding the buy button of a car saved as bought. BuyBT charges the price
 * from bani against the static CarController.Coins, saves the balance, and marks the car under its
 * key in masinaCumparataString. UseBT makes the displayed car the one in play. It does this by
 * swapping which Use button is hidden and which in-game car object is active, and it saves the
 * index under "MasinaSelectata". The fields auxForButtons and auxForMasiniInJoc remember the
 * hidden button and the active car so the next swap can undo them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarSelector : MonoBehaviour
{
    [SerializeField]
    private GameObject[] masini;
    [SerializeField]
    private int masinaSelectata;
    [SerializeField]
    private GameObject MainMenu;
    [SerializeField]
    private GameObject GarageMenu;
    [SerializeField]
    private Text MoneyText;
    [SerializeField]
    private GameObject[] BuyButtons;
    [SerializeField]
    private GameObject[] UseButtons;
    [SerializeField]
    private GameObject[] MasiniInJoc;
    private GameObject auxForButtons;
    [SerializeField]
    private GameObject noMoney;
    private GameObject auxForMasiniInJoc;
    private int i;
    int[] masinaCumparata = { 1, 0, 0, 0, 0 };
    /// <summary>
    /// PlayerPrefs keys per car; a stored 1 marks that car as bought.
    /// </summary>
    string[] masinaCumparataString = { "masina0", "masina1", "masina2", "masina3", "masina4" };
    /// <summary>
    /// Prices by car number minus one, since car 0 has none: car 1 costs 1 and car 4 costs 20.
    /// </summary>
    int[] bani = { 1, 5, 10, 20 };
    // Start is called before the first frame update
    void Start()
    {
        // Start uses the inspector value of masinaSelectata, not the value saved under
        // "MasinaSelectata".
        masini[masinaSelectata].SetActive(true);
        auxForButtons = UseButtons[masinaSelectata];
        auxForButtons.SetActive(false);
        auxForMasiniInJoc = MasiniInJoc[masinaSelectata];
        auxForMasiniInJoc.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // The balance is read from PlayerPrefs every frame, so it shows what other scripts have
        // saved.
        MoneyText.text = "" + PlayerPrefs.GetInt("TotalCoins");
    }

    public void BuyBT()
    {
        // The check reads the saved balance, while the deduction below works on the static
        // CarController.Coins, and that result is then saved back.
        if (PlayerPrefs.GetInt("TotalCoins") >= bani[masinaSelectata - 1])
        {
            CarController.Coins = CarController.Coins - bani[masinaSelectata - 1];
            Debug.Log(CarController.Coins);
            PlayerPrefs.SetInt("TotalCoins", CarController.Coins);
            // Car n's buy button sits at BuyButtons[n - 1].
            BuyButtons[masinaSelectata - 1].SetActive(false);
            // This flag lets masina1 to masina4 hide the buy button on later visits.
            PlayerPrefs.SetInt(masinaCumparataString[masinaSelectata], 1);
        }
        else
            StartCoroutine(TimpPentruNoMoney());

    }

    public void UseBT()
    {
        // The old Use button is shown again before the reference moves, so only the button of the
        // car in use stays hidden.
        auxForButtons.SetActive(true);
        auxForButtons = UseButtons[masinaSelectata];
        auxForButtons.SetActive(false);
        PlayerPrefs.SetInt("MasinaSelectata", masinaSelectata);

        // The same swap is done for the in-game car, so only one car object is active.
        auxForMasiniInJoc.SetActive(false);
        auxForMasiniInJoc = MasiniInJoc[masinaSelectata];
        auxForMasiniInJoc.SetActive(true);
    }

    IEnumerator TimpPentruNoMoney()
    {
        // The message stays visible for 3 seconds.
        noMoney.SetActive(true);
        yield return new WaitForSeconds(3);
        noMoney.SetActive(false);
        yield return null;
    }
    public void BackButton()
    {
        MainMenu.SetActive(true);
        GarageMenu.SetActive(false);
    }
    public void masina0()
    {
        // The current display car is hidden before the index changes, so exactly one car shows.
        masini[masinaSelectata].SetActive(false);
        masinaSelectata = 0;
        masini[masinaSelectata].SetActive(true);
    }
    public void masina1()
    {
        if (PlayerPrefs.GetInt(masinaCumparataString[1]) == 1)
        {
            BuyButtons[0].SetActive(false);
        }
        masini[masinaSelectata].SetActive(false);
        masinaSelectata = 1;
        masini[masinaSelectata].SetActive(true);
        

    }
    public void masina2()
    {
        if (PlayerPrefs.GetInt(masinaCumparataString[2]) == 1)
        {
            BuyButtons[1].SetActive(false);
        }
        masini[masinaSelectata].SetActive(false);
        masinaSelectata = 2;
        masini[masinaSelectata].SetActive(true);
        
    }
    public void masina3()
    {
        if (PlayerPrefs.GetInt(masinaCumparataString[3]) == 1)
        {
            BuyButtons[2].SetActive(false);
        }
        masini[masinaSelectata].SetActive(false);
        masinaSelectata = 3;
        masini[masinaSelectata].SetActive(true);
    }
    public void masina4()
    {
        if (PlayerPrefs.GetInt(masinaCumparataString[4]) == 1)
        {
            BuyButtons[3].SetActive(false);
        }
        masini[masinaSelectata].SetActive(false);
        masinaSelectata = 4;
        masini[masinaSelectata].SetActive(true);
    }
}
