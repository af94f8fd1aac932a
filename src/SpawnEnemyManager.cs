/*
 * Spawns enemy cars, coin tracks and no-collision power-ups into lanes ahead of the player, with
 * timing tied to MainCarController.CurrentSpeed. Enemies appear when the spawn timer passes
 * timerBeforeSpawn, which the car controller shortens or lengthens with speed. A second enemy may
 * be added in another lane. The enemy cap grows over time. Coins and power-ups run on their own
 * timers and are placed at the same spawn points, all parented under ParentEnemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemyManager : MonoBehaviour
{
    public static int CarsOnScreen;

    [SerializeField]
    private int MaxCarsOnScreen;

    [SerializeField]
    private GameObject NoCollisionPower;
    [SerializeField]
    private Transform ParentEnemy;
    [SerializeField]
    private GameObject CoinsTrack;
    [SerializeField]
    private Transform[] SpawnPositions;
    [SerializeField]
    private GameObject[] Enemies;

    private int RandomPosition;
    private int RandomEnemy;
    private int RandomSpawnPos;
    private float timer;
    private float timerForNoCollisionPower;
    private float timerForCoins;
    private float timerMaxCarsOnScreen;
    private float timerInGame;

    /// <summary>
    /// Changed from MainCarController as speed changes, kept roughly between 0.5 and 3 seconds.
    /// </summary>
    public static float timerBeforeSpawn = 3;
    GameObject Enemy;
    GameObject NoCollisionGO;
    public static List<GameObject> ActiveCars;
    private int carsOnScreenIncrease = 10;


    void Start()
    {
        CarsOnScreen = 0;
        // The inspector value is overwritten; the cap always starts at 5 here.
        MaxCarsOnScreen = 5;
        ActiveCars = new List<GameObject>();
        RandomPosition = Random.Range(0,4);
        RandomEnemy = Random.Range(0,4);
        EnemyMover.IsFree=true;
        

    }

    void Update()
    {
        timer += Time.deltaTime;
        timerMaxCarsOnScreen += Time.deltaTime;
        // Example: the cap goes 5 to 6 after 10 s, 7 after 15 s, and so on in 5 s steps until it
        // reaches 15 after 55 s.
        if(timerMaxCarsOnScreen > carsOnScreenIncrease && MaxCarsOnScreen <15)
        {
            MaxCarsOnScreen++;
            carsOnScreenIncrease += 5;
        }


        timerInGame += Time.deltaTime;

        // An enemy spawns only once the interval has passed, the car is at speed 150 or more, the
        // cap is not exceeded and EnemyMover.IsFree is true.
        if(timer > timerBeforeSpawn && MainCarController.CurrentSpeed >= 150 && CarsOnScreen <= MaxCarsOnScreen
             && EnemyMover.IsFree == true)
        {
            // The integer Random.Range excludes its upper bound, so lanes are 0 to 3 and
            // SpawnPositions needs at least four entries.
            RandomPosition = Random.Range(0,4);
            RandomEnemy = Random.Range(0,Enemies.Length);
            Enemy = Instantiate(Enemies[RandomEnemy], SpawnPositions[RandomPosition]); 
            Enemy.transform.SetParent(ParentEnemy);
            Enemy.GetComponent<EnemyMover>().enemySpeed = Random.Range(90f,250f);

            RandomSpawnPos = Random.Range(0,4);

            // After 1.1 s of play a second car may spawn in a lane picked by RandomSpawnPos,
            // shifted when it equals RandomPosition, the first car's lane.
            if(timerInGame > 1.1f)
            {           
                // A clash in lane 0 moves the second car to 1, lane 3 to 2, and lanes 1 or 2 move
                // up by one, so the two cars never share a lane; the lane number also picks the
                // Enemies entry.
                if(RandomSpawnPos ==0 && RandomSpawnPos == RandomPosition)
                {   
                    RandomSpawnPos++;
                    Enemy = Instantiate(Enemies[RandomSpawnPos], SpawnPositions[RandomSpawnPos]);
                    Enemy.transform.SetParent(ParentEnemy);
                    Enemy.GetComponent<EnemyMover>().enemySpeed = Random.Range(90f,250f);

                    timerInGame =0;
                }

                else if(RandomSpawnPos ==3 && RandomSpawnPos == RandomPosition)
                {   
                    RandomSpawnPos--;
                    Enemy = Instantiate(Enemies[RandomSpawnPos], SpawnPositions[RandomSpawnPos]);
                    Enemy.transform.SetParent(ParentEnemy);
                    Enemy.GetComponent<EnemyMover>().enemySpeed = Random.Range(90f,250f);

                    timerInGame =0;
                }

                else if((RandomSpawnPos ==1 && RandomSpawnPos == RandomPosition) ||
                 (RandomSpawnPos ==2 && RandomSpawnPos == RandomPosition))
                {
                    RandomSpawnPos++;
                    Enemy = Instantiate(Enemies[RandomSpawnPos], SpawnPositions[RandomSpawnPos]);
                    Enemy.transform.SetParent(ParentEnemy);
                    Enemy.GetComponent<EnemyMover>().enemySpeed = Random.Range(90f,250f);

                    timerInGame =0;
                }

                else if(RandomSpawnPos != RandomPosition)
                {
                    Enemy = Instantiate(Enemies[RandomSpawnPos], SpawnPositions[RandomSpawnPos]);
                    Enemy.transform.SetParent(ParentEnemy);
                    Enemy.GetComponent<EnemyMover>().enemySpeed = Random.Range(90f,250f);
                    timerInGame =0;
                }
            }
            // The count goes up by one per spawn round, even when a second car was added.
            CarsOnScreen++;
            timer = 0;
        }

        
        SpawnCoinsTrack();
        SpawnNoCollisionPower();
    }
    private void SpawnNoCollisionPower()
    {
        timerForNoCollisionPower += Time.deltaTime;
        // A new random threshold is drawn every frame, so the power-up appears at some point from
        // 10 s on, and at the latest after 20 s, once speed is at least 300.
        if(timerForNoCollisionPower >= Random.Range(10f,20f) && MainCarController.CurrentSpeed >= 300)
        {
            // Placed in the lane of the last first-spawned enemy.
            NoCollisionGO = Instantiate(NoCollisionPower, SpawnPositions[RandomPosition]);
            NoCollisionGO.transform.SetParent(ParentEnemy);
            timerForNoCollisionPower = 0;
        }
    }
    private void SpawnCoinsTrack()
    {
        timerForCoins += Time.deltaTime;
        // Coin tracks come every 10 s below speed 200 and every 3.5 s at higher speeds.
        if(MainCarController.CurrentSpeed <200)
        {
            if(timerForCoins >=10)
            {
                GameObject coinTrack = Instantiate(CoinsTrack, SpawnPositions[RandomPosition]);
                coinTrack.transform.SetParent(ParentEnemy);
                timerForCoins =0;
            }
        }
        else if(timerForCoins >= 3.5f)
        {
            GameObject coinTrack = Instantiate(CoinsTrack, SpawnPositions[RandomPosition]);
            coinTrack.transform.SetParent(ParentEnemy);
            timerForCoins =0;
        }

        // During the power-up two tracks spawn every 0.5 s in random lanes, which may coincide;
        // resetting the shared timer keeps the 3.5 s branch from firing meanwhile.
        if(NoCollisionPowerRotation.isNoCollisionPower == true)
        {
            if(timerForCoins >= 0.5f)
            {
                GameObject coinTrack = Instantiate(CoinsTrack, SpawnPositions[Random.Range(0,4)]);
                coinTrack.transform.SetParent(ParentEnemy);
                coinTrack = Instantiate(CoinsTrack, SpawnPositions[Random.Range(0,4)]);
                coinTrack.transform.SetParent(ParentEnemy);
                timerForCoins =0;
            }
        }
    }
}
