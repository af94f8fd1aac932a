/*
 * Loops a scrolling piece of scenery: once its y falls to resetPosition, it jumps back up to
 * startPosition and keeps its x.
 */
using UnityEngine;

public class MapReset : MonoBehaviour
{
    [SerializeField]
    private float resetPosition;
    [SerializeField]
    private float startPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

   
    void FixedUpdate()
    {
        // The check uses <= so that a physics step which overshoots the reset point still triggers
        // the jump; the overshoot distance is dropped.
        if (transform.position.y <= resetPosition)
        {
            transform.position = new Vector2(transform.position.x, startPosition);
        }
    }
}
