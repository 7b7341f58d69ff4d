/*
 * Turns off physics contacts between this object's 2D collider and col.
 */
using UnityEngine;

public class IgnoreCollision : MonoBehaviour {
    public Collider2D col;

    void Awake()
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), col);
    }
}
