/*
 * Holds a ragdoll character's size, health and speed, builds its body layout from them, and
 * handles damage and death. Start optionally randomizes the proportions, then Resize scales and
 * places every limb through the CharacterParts references. For objects tagged AI, Start also
 * adjusts health by the difficulty setting. Damage, called by BodyPart hits, lowers health and
 * recolors the health sprite along healthGradient. At zero or below it disables every joint,
 * deactivates and re-layers all body parts, turns off the controller and reports the death to
 * GameController.
 */
using UnityEngine;

public class CharacterParams : MonoBehaviour {
    private CharacterParts charParts;

    public bool randomize;

    /// <summary>
    /// Layers whose collisions hurt this character; BodyPart tests each contact against this mask.
    /// </summary>
    public LayerMask damagedLayers;
    public Gradient healthGradient;

    [Header("Character Size:")]
    [Header("Hands:")]
    [Range(1, 5)]
    public float handLength = 2;
    [Range(0.1f, 5)]
    public float handSize = 1;

    [Header("Legs:")]
    [Range(1, 5)]
    public float legsLength = 2;
    [Range(0.1f, 5)]
    public float legsSize = 1;

    [Header("Body:")]
    [Range(1, 5)]
    public float bodyLength = 2;
    [Range(0.1f, 5)]
    public float bodySize = 1;

    [Range(1, 10)]
    public float headSize = 2;

    [Header("Character Params:")]
    public int health = 100;
    public int maxHealth = 100;
    public float movementSpeed = 100;
    /// <summary>
    /// Largest change added to each length, and also the upper bound of the random thickness.
    /// </summary>
    public float randomizePower = 2f;
    void Start()
    {
        charParts = GetComponent<CharacterParts>();

        // Randomize character
        if (randomize)
        {
            Randomize();
        }

        // Resize character
        Resize();
        if (tag == "AI")
        {
            // Difficulty 0 halves health with integer division, so 101 becomes 50; difficulty 2
            // doubles it, so 100 becomes 200; any other value leaves it. maxHealth stays as set,
            // so on difficulty 2 the gradient fraction in Damage starts above 1.
            switch (GameSettings.Instance.difficult)
            {
                case 0:
                    health /= 2;
                    break;
                case 2:
                    health *= 2;
                    break;
                default:
                    break;
            }
        }
    }
    //Randomize Character
    public void Randomize()
    {
        // Each length shifts by up to randomizePower either way, e.g. 2 with power 2 lands between
        // 0 and 4, and is then clamped to 0.1..5.
        handLength += Random.Range(-randomizePower, randomizePower);
        legsLength += Random.Range(-randomizePower, randomizePower);
        bodyLength += Random.Range(-randomizePower, randomizePower);

        handLength = Mathf.Clamp(handLength, 0.1f, 5f);
        legsLength = Mathf.Clamp(legsLength, 0.1f, 5f);
        bodyLength = Mathf.Clamp(bodyLength, 0.1f, 5f);

        // One random thickness is shared by body, legs and hands, and the head's lower bound is
        // 0.21 above it.
        bodySize = Random.Range(0.1f, randomizePower);

        legsSize = bodySize;
        handSize = bodySize;
        headSize = Random.Range(bodySize + 0.21f, randomizePower * 2);
    }
    // Resize character
    public void Resize()
    {
        // Spine
        charParts.spineLower.transform.localScale = new Vector2(bodySize, bodyLength);
        // The upper spine sits half a body length above the lower one, e.g. lower at y 0 with
        // bodyLength 2 puts it at y 1.
        charParts.spineUpper.transform.localScale = new Vector2(bodySize, bodyLength);
        charParts.spineUpper.transform.localPosition = new Vector2(0, charParts.spineLower.transform.localPosition.y + bodyLength / 2f);
        // Head
        charParts.head.transform.localScale = new Vector2(headSize, headSize);
        // Head height grows with body length and head size: bodyLength 2 and headSize 2 give 1.4 +
        // 0.42 = 1.82.
        charParts.head.transform.localPosition = new Vector3(0, bodyLength * 0.7f + 0.21f * headSize);

        // Left Arm
        charParts.leftHandLower.transform.localScale = new Vector2(handSize, handLength);
        charParts.leftHandUpper.transform.localScale = new Vector2(handSize , handLength);
        charParts.leftHandUpper.transform.localPosition = new Vector2(-handLength / 2f, 0);
        // The arm root is placed relative to the upper spine's position, so it must come after the
        // spine is placed above: a quarter hand length to the side and an eighth of a body length
        // higher.
        charParts.leftHand.transform.localPosition = new Vector2(-handLength / 4f, charParts.spineUpper.transform.localPosition.y + bodyLength / 8f);

        // Right Arm
        charParts.rightHandLower.transform.localScale = new Vector2(handSize, handLength);
        charParts.rightHandUpper.transform.localScale = new Vector2(handSize, handLength);
        charParts.rightHandUpper.transform.localPosition = new Vector2(handLength / 2f, 0);
        charParts.rightHand.transform.localPosition = new Vector2(handLength / 4f, charParts.spineUpper.transform.localPosition.y + bodyLength / 8f);

        // Left Leg
        charParts.leftLegLower.transform.localScale = new Vector2(legsSize, legsLength);
        charParts.leftLegUpper.transform.localScale = new Vector2(legsSize, legsLength);
        charParts.leftLegUpper.transform.localPosition = new Vector2(-legsLength / 2f, 0);
        // Rotation is zeroed and position reset first, so repeated Resize calls do not stack the
        // turn. RotateAround then swings the leg 45 degrees about a point a quarter leg length
        // beside the lower segment.
        charParts.leftLeg.transform.eulerAngles = Vector3.zero;
        charParts.leftLeg.transform.localPosition = new Vector3(-legsLength / 4f, charParts.spineLower.transform.localPosition.y - bodyLength / 4.5f);
        charParts.leftLeg.transform.RotateAround(charParts.leftLegLower.transform.position + Vector3.right * (legsLength / 4f), Vector3.forward, 45);

        // Right Leg
        charParts.rightLegLower.transform.localScale = new Vector2(legsSize, legsLength);
        charParts.rightLegUpper.transform.localScale = new Vector2(legsSize, legsLength);
        charParts.rightLegUpper.transform.localPosition = new Vector2(legsLength / 2f, 0);
        charParts.rightLeg.transform.eulerAngles = Vector3.zero;
        charParts.rightLeg.transform.localPosition = new Vector3(legsLength / 4f, charParts.spineLower.transform.localPosition.y - bodyLength / 4.5f);
        // Mirror of the left leg, with the pivot on the other side and a -45 degree turn.
        charParts.rightLeg.transform.RotateAround(charParts.rightLegLower.transform.position - Vector3.right * (legsLength / 4f), Vector3.forward, -45);
    }
    //damaging
    public void Damage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            // Death: disabling every hinge and spring joint lets the limbs come apart.
            HingeJoint2D[] hj = GetComponentsInChildren<HingeJoint2D>();
            SpringJoint2D[] sj = GetComponentsInChildren<SpringJoint2D>();
            foreach (var joint in hj)
            {
                joint.enabled = false;
            }
            foreach (var joint in sj)
            {
                joint.enabled = false;
            }
            BodyPart[] bp = GetComponentsInChildren<BodyPart>();
            foreach (var part in bp)
            {
                part.activedPart = false;
                // Clearing activedPart makes BodyPart ignore further hits on the body.
                part.gameObject.layer = LayerMask.NameToLayer("Default");
            }

            // The root's tag is cleared, so tag searches such as the AI's Player lookup no longer
            // find this character.
            if (tag == "AI")
            {
                GetComponent<CharacterAIController>().enabled = false;
                transform.root.tag = "Untagged";
                GameController.instance.EnemyKilled();
            }
            if (tag == "Player")
            {
                GetComponent<CharacterController>().enabled = false;
                transform.root.tag = "Untagged";
                GameController.instance.PlayerKilled();
            }
        }
        // Health is scaled to 0..1 by maxHealth, e.g. 25 of 100 samples the gradient at 0.25; the
        // float cast avoids integer division.
        charParts.healthSprite.color = healthGradient.Evaluate(health / (float)maxHealth);
    }
}
public class CharacterSize
{
}
