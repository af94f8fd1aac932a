using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    [SerializeField]
    private GameObject target;
    Vector3 currentPosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Stops following at game over, leaving the camera where it last was.
        if (!GameManager.instance.GameOver)
        {
            currentPosition = transform.position;
            // Keeps the camera's x and z and sits 3 units above the target; a lerp factor of 1
            // snaps straight there.
            Vector3 targetPosition = new Vector3(currentPosition.x, target.transform.position.y + 3, currentPosition.z);

            transform.position = Vector3.Lerp(currentPosition, targetPosition, 1);
        }
    }
}
