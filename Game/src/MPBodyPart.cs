/*
 * Handles hits on one body part of a player character in a Photon match. On the master client
 * only, a collision with a part of another character that moves at 1 unit/s or more triggers
 * bullet time for everyone, sends a damage RPC naming this part and the contact point, and knocks
 * this part back. Damage passes the damage value to the character's parameters, spawns a blood or
 * hit effect and starts a coroutine that blocks further hits for a while, flashing the sprites red
 * when allowDamage is set.
 */
using System.Collections;
using UnityEngine;

public class MPBodyPart : MonoBehaviour {

    // Публичные переменные.
    public int damage = 1;
    public bool allowBulletTime = true;
    public bool activedPart = true;
    public bool allowDamage;

    // Приватные переменные.
    CharacterParams charParams;
    /// <summary>
    /// Scales the unit contact normal, so the knock-back force has a magnitude of 2000.
    /// </summary>
    int hitForce = 2000; // Переменная для мнонжения.
    bool allowGetDamage = true; // Переменная, для запрета получать урон.

    /// <summary>
    /// Цвет спрайта.
    /// </summary>
    SpriteRenderer spriteRenderer; // Спрайтовый рендер.
    /// <summary>
    /// Captured in Awake before any flash, so each fade ends on the sprite's starting colour.
    /// </summary>
    Color spriteColor; // Оригинальный цвет спрайта.

    /// <summary>
    /// Для задания окраски врагов.
    /// </summary>
    PartRounder partRounder;
    PhotonView photonView;

    void Awake()
    {
        charParams = transform.root.GetComponent<CharacterParams>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        partRounder = GetComponent<PartRounder>();
        spriteColor = spriteRenderer.color;

        // Taken from the root, so every part of one character shares this view; it is also the
        // target of the damage RPC.
        photonView = transform.root.GetComponent<PhotonView>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (activedPart)
            {
                if (collision.gameObject.layer == LayerMask.NameToLayer ("Player"))
                {
                    // Equal view IDs mean both parts belong to the same character, so limbs
                    // touching each other never deal damage.
                    if (collision.transform.root.GetComponent<PhotonView>().viewID != photonView.viewID)
                    {
                        // Checks the other body's speed, so a resting part struck by a fast part
                        // takes the hit, and the fast part does not.
                        if (collision.rigidbody.velocity.magnitude >= 1.0f)
                        {
                            if (allowGetDamage)
                            {
                                PhotonNetwork.RPC(MPGame.instance.photonView, "RpcBulletTime", PhotonTargets.All, false, new object[0]);
                                PhotonNetwork.RPC (photonView, "RpcDamage", PhotonTargets.AllViaServer, false, new object[] {transform.name, collision.contacts [0].point});
                                GetComponent<Rigidbody2D>().AddForceAtPosition(collision.contacts[0].normal * hitForce, collision.contacts[0].point);
                            }
                        }     
                    }                    
                }
            }    
        }        
    }

    /// <summary>
    /// Наносит урон части тела.
    /// </summary>
    public void Damage(Vector2 pos)
    {
        // Stops a running flash before starting a new one, so two fades never write the colours at
        // once.
        StopAllCoroutines();
        StartCoroutine(IDamage());
        charParams.Damage(damage);
        if (allowDamage)
        {
            GameObject blood = (GameObject)Instantiate(Resources.Load("Effects/Blood"));
            blood.transform.position = pos;
            Destroy(blood, 2.0f);
        }
        else
        {
            GameObject hit = (GameObject)Instantiate (Resources.Load ("Effects/Hit"));
            hit.transform.position = pos;
            Destroy (hit, 2.0f);
        }
            
    }

    /// <summary>
    /// Корутина урона тела.
    /// </summary>
    IEnumerator IDamage()
    {
        allowGetDamage = false;
        if (allowDamage)
        {
            Gradient g = new Gradient();
            g.colorKeys = new GradientColorKey[2] { new GradientColorKey(Color.red, 1), new GradientColorKey(spriteColor, 0) };
            // About 100 steps, one per physics step; at a 0.02 s fixed step the fade lasts about 2
            // s, and hits are allowed again once i drops below 0.1, roughly 90 steps in.
            for (float i = 1.0f; i > 0; i -= 0.01f)
            {
                spriteRenderer.color = g.Evaluate(i);
                if (partRounder != null)
                {
                    if (partRounder.upperSprite != null)
                        partRounder.upperSprite.color = g.Evaluate(i);
                    if (partRounder.lowerSprite != null)
                        partRounder.lowerSprite.color = g.Evaluate(i);
                }
                yield return new WaitForFixedUpdate();
                if (i < 0.1f)
                    allowGetDamage = true;
            }
        }
        else
        {
            // Without a flash, hits stay blocked for one second.
            yield return new WaitForSeconds(1);
            allowGetDamage = true;
        }
    }

}
