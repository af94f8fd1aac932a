/*
 * Handles a coin pickup. Touching the "Player" tag adds one to the static CoinsMadeInGame,
 * touching "exitpoint" adds one to the static i, and either way the coin destroys itself.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour
{
    bool isPlayed;
    int k;
    public static int i;
    public static int CoinsMadeInGame = 0;
    [SerializeField]
    private AudioClip GetCoinSFX;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "Player")
        {
            // The counter is static, so it totals pickups across every coin instance.
            CoinManager.CoinsMadeInGame++;
           
            Destroy(gameObject);
        }
        if(other.gameObject.tag == "exitpoint")
        {
            // Counts coins that reached the exit point without being collected.
            i++;
            Destroy(gameObject);
        }
    }
}
