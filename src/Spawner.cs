/*
 * Spawns enemy traffic and ramps up difficulty. The Instantiator coroutine reruns itself, and on
 * each cycle while the game has started it places a random prefab from enemy in one of three
 * lanes. Every fourth cycle it adds a second car after a short delay. Update counts play time
 * through Timer, and each time it passes counter it raises MoveSpeed by a growing step and cuts
 * 0.57 seconds from waitForSpawn. When the game is not running, all of these reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField]
    private GameObject[] enemy;
    [SerializeField]
    private Transform[] spawnPos;
    GameObject carEnemy;
    Transform pos;
    int nrAleatoriu;
    int carAleatoriu;
    int k;
    float timer;
    float CurrentID;
    [SerializeField]
    private float MoveSpeed = 5f;
    [SerializeField]
    private float waitForSpawn = 4f;
    float counter = 5f;
    int marireViteza = 1;
    private float spawnTimer = 5f;

    void Start()
    {
        StartCoroutine(Instantiator());
    }

    
    void Update()
    {
        Timer();
        // MoveSpeed grows 5, 20, 50, 95, 155, 230, 320, 425 and then stops, because the check
        // fails above 350; by then waitForSpawn is 4 - 7 × 0.57 = 0.01.
        if(timer>counter && MoveSpeed<350)
        {
            MoveSpeed += 15 * marireViteza;
            waitForSpawn -= 0.57f;
            counter += 5f;
            marireViteza++;
        }
    }

    IEnumerator Instantiator()
    {
        if (GameManager.instance.GameStarted)
        {
            nrAleatoriu = Random.Range(0, 3);
            carAleatoriu = Random.Range(0, 5);
            carEnemy = Instantiate(enemy[carAleatoriu], spawnPos[nrAleatoriu]);
            // Lane for the second car: from lane 0 it is 1 or 2, and from lane 2 it is 0 or 1,
            // because the integer Random.Range excludes its upper bound.
            if(k==3 && nrAleatoriu==0)
            {
                yield return new WaitForSeconds(0.5f);
                carEnemy = Instantiate(enemy[carAleatoriu], spawnPos[Random.Range(1,3)]);
            }
            if (k == 3 && nrAleatoriu == 1)
            {
                yield return new WaitForSeconds(1.3f);
                // From lane 1 any lane, including lane 1 itself, can be picked, after a 1.3 second
                // gap.
                carEnemy = Instantiate(enemy[carAleatoriu], spawnPos[Random.Range(0, 3)]);
            }
            if (k == 3 && nrAleatoriu == 2)
            {
                yield return new WaitForSeconds(0.5f);
                carEnemy = Instantiate(enemy[carAleatoriu], spawnPos[Random.Range(0, 2)]);
            }
        }
        
        // The wait reads waitForSpawn when it starts, so the speed-ups shorten later cycles.
        yield return new WaitForSeconds(waitForSpawn);
        k++;
        // k cycles through 0 to 3, so the double spawn happens on every fourth cycle.
        if (k == 4)
            k = 0;
        StartCoroutine(Instantiator());
    }
    void Timer()
    {
        if (GameManager.instance.GameStarted && !GameManager.instance.GameOver)
        {
            timer += Time.deltaTime;
        }
           else
        {
            timer = 0;
            // After any reset, the first speed-up comes at 10 seconds of play, and later ones
            // every 5 seconds.
            counter = 10;
            marireViteza = 1;
            waitForSpawn = 4f;
            MoveSpeed = 5f;
        }
    }

    


}
