using UnityEngine;

public class CameraFollower2 : MonoBehaviour
{
    Vector3 offSet;
    [SerializeField]
    Transform MainCar;
    // Start is called before the first frame update
    void Start()
    {
        OffSetPosition();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, MainCar.position.y + offSet.y, transform.position.z);
    }

    /// <summary>
    /// The vertical gap is captured once. A camera at y 5 with the car at y 1 stays 4 above it,
    /// keeping its own x and z.
    /// </summary>
    void OffSetPosition()
    {
        offSet.x = transform.position.x;
        offSet.y = transform.position.y - MainCar.position.y;
        offSet.z = transform.position.z;
    }
}
