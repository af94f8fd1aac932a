/*
 * Keeps this object at a fixed vertical offset from the player car, measured in Start, while
 * leaving its x position unchanged, so the spawn points move along with the car.
 */
using UnityEngine;

public class SpawnPositionsMoveByCar : MonoBehaviour
{
    [SerializeField]
    private Transform MainCarTransform;

    private float distanceBetweenCarAndPositions;

    void Start()
    {
        distanceBetweenCarAndPositions = transform.position.y - MainCarTransform.position.y;
    }

    void Update()
    {
        transform.position = new Vector2(transform.position.x,
         MainCarTransform.transform.position.y + distanceBetweenCarAndPositions);
    }
}
