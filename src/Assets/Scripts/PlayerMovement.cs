/*
 * Flies the player at constant speed along its facing, and each frame turns that facing a tenth of
 * the way toward the mouse cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    Rigidbody2D rb2d;

    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        processMovement(6);
        processRotation(0.1f);
    }

    void processMovement(float speed) {
        var movementDir = transform.up * speed;
        rb2d.velocity = movementDir;
    }

    void processRotation(float strength) {
        Vector3 lookDir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        lookDir.Normalize();

        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;
        // Atan2 measures from +x while the ship moves along transform.up, hence the 90-degree
        // offset.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0f, 0f, angle - 90), strength);
    }
}
