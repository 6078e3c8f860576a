/*
 * Each frame eases this object a fraction, strength, of the way toward the target's x and y while
 * keeping its own z.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    public Transform follow;
    public float strength;
    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, new Vector3(follow.position.x, follow.position.y, transform.position.z),strength);
    }
}
