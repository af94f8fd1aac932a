/*
 * Spins a pickup each frame; touching the player sets a shared static flag and destroys it, and
 * touching an exit point only destroys it.
 */
using UnityEngine;

public class NoCollisionPowerRotation : MonoBehaviour {
    Rigidbody2D rb;
    public static bool isNoCollisionPower = false;
    float timer;
    float rotate = 1.3f;

    void Start() {
        rb = GetComponent<Rigidbody2D>();
    }
    void Update() {
        // Adds rotate degrees about z every frame, so spin speed follows frame rate.
        transform.Rotate(new Vector3(transform.rotation.x, transform.rotation.y, rotate));
    }
    public void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "Player") {
            // Static, so every instance shares this flag.
            isNoCollisionPower = true;
            timer = 0;
            Destroy(this.gameObject);
        }
        if (other.gameObject.tag == "exitpoint") {
            Destroy(this.gameObject);
        }
    }
}
