/*
 * Turns physical hits on a ragdoll limb into damage, effects and score. A collision counts only if
 * it comes from a layer in the character's damaged-layer mask at a speed of at least 1. A very
 * fast hit on an x-ray-enabled part plays the x-ray sequence; any other counted hit damages the
 * root character, triggers bullet time, pushes the limb and adds score. The Damage coroutine
 * flashes the part, and the PartRounder end sprites, from red back to normal and blocks further
 * damage meanwhile, while IXRay fades the part and reveals the x-ray sprite. Each path stops
 * running coroutines before it starts its own, since both write the sprite color.
 */
using UnityEngine;
using System.Collections;
// Part of body
public class BodyPart : MonoBehaviour {
    /// <summary>
    /// Taken from the root object, so every part of one character shares one health pool.
    /// </summary>
    private CharacterParams charParams;
    /// <summary>
    /// True makes hits tint the part red and spawn blood; false spawns a generic hit effect and
    /// only blocks damage for one second.
    /// </summary>
    public bool allowDamage = false;
    public int damage = 1;
    public bool allowBulletTime = true;
    /// <summary>
    /// Cleared by CharacterParams on death, which stops all collision handling on this part.
    /// </summary>
    public bool activedPart = true;

    private float hitForce = 2000;

    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Color captured in Awake that both coroutines fade back toward.
    /// </summary>
    private Color spriteColor;
    private PartRounder partRounder;

    [Header("XRay")]
    public bool allowXRay;
    public SpriteRenderer xRaySprite;

    /// <summary>
    /// Cooldown flag, false while the Damage coroutine holds it.
    /// </summary>
    private bool allowGetDamage = true;
    void Awake()
    {
        //Take params
        charParams = transform.root.GetComponent<CharacterParams>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        partRounder = GetComponent<PartRounder>();
        spriteColor = spriteRenderer.color;
    }
    // Check other bodyPart for collision
    void OnCollisionEnter2D(Collision2D collision) {
        if (!activedPart)
        {
            return;
        }
        // Layer mask test: 1 shifted by the other object's layer, e.g. layer 8 gives 256, is
        // nonzero only if that bit is set in damagedLayers.
        if (((1 << collision.gameObject.layer) & charParams.damagedLayers) != 0)
        {
            // collision.rigidbody is the other body; contacts slower than 1 unit per second are
            // ignored.
            if (collision.rigidbody.velocity.magnitude < 1f)
            {
                return;
            }
            // No damage while an x-ray is already playing or while the cooldown is active.
            if (allowGetDamage && GameController.instance.xRay.currentState == XRay.XRayState.Normal)
            {
                if (allowXRay)
                {
                    // Hits faster than 30 become an x-ray shot and return before the damage model,
                    // so they cost no health and give no score.
                    if (collision.rigidbody.velocity.magnitude > 30 && GameController.instance.xRay.currentState == XRay.XRayState.Normal)
                    {
                        //Play XRay
                        if (GameSettings.Instance.blood && GameSettings.Instance.effects)
                        {
                            GameObject blood = (GameObject)Instantiate(Resources.Load(GameSettings.Instance.hqBlood ? "Effects/Blood" : "Effects/LQBlood"));
                            blood.transform.position = collision.contacts[0].point;
                            Destroy(blood, 2f);
                        }
                        GameController.instance.xRay.PlayXRay(transform);
                        StopAllCoroutines();
                        StartCoroutine(IXRay());
                        return;
                    }
                }
                // Damage model
                StopAllCoroutines();
                StartCoroutine(Damage());
                charParams.Damage(damage);
                GameController.instance.bulletTime.Bullet();
                // Pushes this limb along the contact normal with a fixed force of 2000 at the
                // contact point.
                GetComponent<Rigidbody2D>().AddForceAtPosition(collision.contacts[0].normal * hitForce, collision.contacts[0].point);

                // Score grows with impact speed in steps of 20: a relative speed of 45 adds 2
                // points, anything below 20 adds none.
                GameController.instance.score += (int)(collision.relativeVelocity.magnitude / 20);
                if (GameSettings.Instance.effects)
                {
                    if (allowDamage)
                    {
                        if (GameSettings.Instance.blood)
                        {
                            GameObject blood = (GameObject)Instantiate(Resources.Load(GameSettings.Instance.hqBlood ? "Effects/Blood" : "Effects/LQBlood"));
                            blood.transform.position = collision.contacts[0].point;
                            Destroy(blood, 2f);
                        }
                    }
                    else
                    {
                        GameObject blood = (GameObject)Instantiate(Resources.Load("Effects/Hit"));
                        blood.transform.position = collision.contacts[0].point;
                        Destroy(blood, 2f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fades alpha from 1 to about 0.5 in 0.01 steps, one per frame, then sweeps the x-ray
    /// material's _Cutout from 0 to about 1.1. It waits one real-time second whatever the time
    /// scale, fades back, and finally restores the exact original color.
    /// </summary>
    IEnumerator IXRay()
    {
        for (float i = 1; i > 0.5f; i -= 0.01f)
        {
            spriteRenderer.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, i);
            yield return new WaitForEndOfFrame();
        }
        for (float i = 0; i < 1.1f; i += 0.01f)
        {
            xRaySprite.material.SetFloat("_Cutout", i);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSecondsRealtime(1f);
        for (float i = 0.5f; i < 1f; i += 0.01f)
        {
            spriteRenderer.color = new Color(spriteColor.r, spriteColor.g, spriteColor.b, i);
            yield return new WaitForEndOfFrame();
        }
        spriteRenderer.color = spriteColor;
    }
    // Show damage
    IEnumerator Damage()
    {
        allowGetDamage = false;
        if (allowDamage)
        {
            //Gradient
            Gradient g = new Gradient();
            // The key at time 1 is red and the key at time 0 is the original color, so evaluating
            // i from 1 downward fades from red back to normal.
            g.colorKeys = new GradientColorKey[] { new GradientColorKey(Color.red, 1f), new GradientColorKey(spriteColor, 0f) };

            //Has character rounder
            for (float i = 1; i > 0f; i -= 0.01f) {
                spriteRenderer.color = g.Evaluate(i);
                if (partRounder != null)
                {
                    if (partRounder.upperSprite != null)
                    {
                        partRounder.upperSprite.color = g.Evaluate(i);
                    }
                    if (partRounder.lowerSprite != null)
                    {
                        partRounder.lowerSprite.color = g.Evaluate(i);
                    }
                }
                yield return new WaitForFixedUpdate();
                // Damage is allowed again during the last few steps, before the color fully
                // returns.
                if (i < 0.1f)
                {
                    allowGetDamage = true;
                }
            }
        }
        else
        {
            // Scaled time, so during bullet time this cooldown lasts longer in real seconds.
            yield return new WaitForSeconds(1);
            allowGetDamage = true;
        }
    }
}
