/*
 * Destroys the bullet on any 2D collision and, when effects are enabled, spawns Sparks for two
 * seconds at the first contact point.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public LayerMask damagedLayers;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (GameSettings.Instance.effects)
        {
            // The shift binds tighter than the &, so layer 8 gives 256 masked with damagedLayers,
            // and zero means an undamaged layer.
            if ((1 << collision.gameObject.layer & damagedLayers) == 0)
            {
                GameObject sparks = (GameObject)Instantiate(Resources.Load("Effects/Sparks"));
                sparks.transform.position = collision.contacts[0].point + collision.contacts[0].normal / 2;
                sparks.transform.rotation = Quaternion.LookRotation(collision.contacts[0].normal);
                Destroy(sparks, 2);
            }
        }
        Destroy(gameObject);
    }
}
