/*
 * Moves the object back and forth along x between minX and maxX, turning once a step takes it to
 * or past a bound.
 */
using UnityEngine;

public class MovingWall : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float speed;

    private float direction = 1f;

    void Update()
    {
        transform.position += new Vector3(direction * speed * Time.deltaTime, 0f, 0f);

        if (transform.position.x >= maxX)
            direction = -1f;
        else if (transform.position.x <= minX)
            direction = 1f;
    }
}
