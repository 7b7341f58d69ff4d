/*
 * A weapon that fires on its own: every physics step it adds unscaled time and, once shootingSpeed
 * seconds have passed, resets the timer and calls Shoot, but only while GameController is InGame.
 * Shoot spawns a Resources bullet at shootingPos, stops it from hitting this weapon's collider,
 * and pushes it along the facing direction.
 */
using UnityEngine;

public class Automatic : Weapon {
    public int bullets;
    public float shootingSpeed;
    public float recoil;
    public float bulletSpeed;
    public Transform shootingPos;

    /// <summary>
    /// Reset at each interval even outside InGame, so no shot is stored up for later.
    /// </summary>
    float timerToShoot;

    Rigidbody2D parentRb;


    void FixedUpdate()
    {
        // Shoot uses this for recoil, so calling Shoot before any FixedUpdate has run would leave
        // it null.
        parentRb = transform.parent.GetComponent<Rigidbody2D>();
        timerToShoot += Time.fixedUnscaledDeltaTime;
        if (timerToShoot >= shootingSpeed)
        {
            timerToShoot = 0;
            if (GameController.instance.currentState == GameController.GameState.InGame)
            {
                Shoot();
            }
        }
    }

    public void Shoot()
    {
        GameObject bullet = (GameObject)Instantiate(Resources.Load("Weapons/Bullet"));
        bullet.transform.position = shootingPos.position;
        Rigidbody2D bulletRb = bullet.GetComponent<Rigidbody2D>();
        Physics2D.IgnoreCollision(bulletRb.GetComponent<Collider2D>(), GetComponent<Collider2D>());
        // A negative x scale means the weapon is flipped, so localScale.x = -1 fires along -right.
        Vector3 dir = transform.localScale.x > 0 ? transform.right : -transform.right;
        bulletRb.AddForce(dir * bulletSpeed);
        // The recoil pushes the owner back, against the shot, and up.
        parentRb.AddForce((Vector3.up - dir) * recoil);

        // The bullet is turned to its flight direction.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        bulletRb.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
