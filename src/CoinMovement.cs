/*
 * Spins the object about its own up axis, picking a new speed of 80 to 149 degrees per second each
 * frame.
 */
using UnityEngine;


public class CoinMovement : MonoBehaviour
{
    Vector3[] pozitie;
    Vector3[] rotatie;

    void Update()
    {
        transform.Rotate(Vector3.up, UnityEngine.Random.Range(80, 150) * Time.deltaTime);
    }
}
