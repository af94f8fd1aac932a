/*
 * Builds an endless road out of 15-unit tiles stacked upward. Start places three tiles, and each
 * time the player climbs far enough Update adds one above and destroys the oldest, so three stay
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

public class TilesManager : MonoBehaviour
{
    public GameObject[] Tiles;
    public GameObject[] MainCarsTiles;
    private Transform playerTransform;
    private List<GameObject> activeTiles;


    private int TilesAmountOnStart = 3;
    private float spawnY = 15;
    private float TileLenght = 15;
    private float SafeZone = 15;


    void Start()
    {
        activeTiles = new List<GameObject>();
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        for (int i = 1; i <= TilesAmountOnStart; i ++)
        {
            SpawnTiles(-1);
        }           
    }

    void Update()
    {
        // Starting tiles sit at y 15, 30 and 45, leaving spawnY at 60; the test reduces to player
        // y above spawnY minus 30, so a new tile spawns once the player passes y 30.
        if(playerTransform.position.y - SafeZone > spawnY - TilesAmountOnStart * TileLenght)
        {
            
            SpawnTiles(-1);
            DeleteTiles();
        }
    }

    private void SpawnTiles(int prefabIndex = -1)
    {
        GameObject go;
        // Always instantiates Tiles[0].
        go = Instantiate(Tiles[0]);
        go.transform.SetParent(transform);
        go.transform.position = Vector2.up * spawnY;
        spawnY += TileLenght;
        activeTiles.Add(go);
    }

    private void DeleteTiles()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }
}
