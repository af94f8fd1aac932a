using UnityEngine;

public class CameraFollower : MonoBehaviour
{
    [SerializeField]
    private GameObject target;
    Vector3 offset;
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
            offset = transform.position;
            // Keeps the camera's x and z and sits 3 units above the target; a lerp factor of 1
            // snaps straight there.
            Vector3 target2 = new Vector3(offset.x, target.transform.position.y + 3, offset.z);

            transform.position = Vector3.Lerp(offset, target2, 1);
        }
    }
}
