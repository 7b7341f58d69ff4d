/*
 * Keeps a jointed 2D character in step across a UNet server and its clients. The local player's
 * client reads the movement axes each frame and sends them by command. The server scales them by
 * the character's speed, pushes the head with that force, then packs the position and angle of
 * eleven body parts into one synced struct. Pure clients make their bodies kinematic and switch
 * off hinge joints in Start, then ease every part toward the last struct received each frame, so
 * the pose they show comes from the server, not from local physics.
 */
using SmartLocalization;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Synced values go out on channel 1 and at most once every 0.1 s, so the struct rebuilt every
/// server frame reaches clients about ten times a second; ReSync smooths between those updates.
/// </summary>
[NetworkSettings(channel = 1, sendInterval = 0.1f)]
public class CharacterMPControllerTwo : NetworkBehaviour
{
    CharacterParts charParts;
    CharacterParams charParams;
    /// <summary>
    /// Written only by Sync on the server; clients read it in ReSync.
    /// </summary>
    [SyncVar]
    BodyParts bodyParts;
    /// <summary>
    /// Set on the server by CmdSendDirection and cleared after each use in Update, so one received
    /// direction pushes the character for one server frame only.
    /// </summary>
    [SyncVar]
    public Vector2 moveDirection;
    public void Start()
    {
        // Logs the byte size of BodyParts: eleven parts of an 8-byte Vector2 and a 4-byte float
        // each, 132 bytes.
        Debug.Log(Marshal.SizeOf(typeof(BodyParts)));
        charParts = GetComponent<CharacterParts>();
        charParams = GetComponent<CharacterParams>();
        // Only a client that is not also the server gives up local physics; kinematic bodies are
        // not moved by forces or joints, so ReSync's writes alone place the parts there.
        if (!isServer && isClient)
        {
            Rigidbody2D[] rigidbodies = GetComponentsInChildren<Rigidbody2D>();
            HingeJoint2D[] joints = GetComponentsInChildren<HingeJoint2D>();

            foreach (Rigidbody2D body in rigidbodies)
            {
                body.isKinematic = true;
            }
            foreach (HingeJoint2D joint in joints)
            {
                joint.enabled = false;
            }
        }
    }
    void Update()
    {
        if (isServer)
        {
            // With input (0.71, 0.71) and a movementSpeed of 10, the head receives a force of
            // about (7.1, 7.1).
            moveDirection = moveDirection * charParams.movementSpeed;
            charParts.head.AddForce(moveDirection);
            // Clearing means a server frame with no fresh command applies no force instead of
            // repeating the last push.
            moveDirection = Vector2.zero;
            Sync();
        }
        // On a host both branches run, and ReSync eases toward the pose Sync has just written, so
        // it barely moves the parts.
        if (isClient)
        {
            ReSync();
        }
        if (isLocalPlayer)
        {
            // Normalising keeps diagonals from being stronger: axes (1, 1) become about (0.71,
            // 0.71), and zero input stays zero.
            Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")).normalized;
            CmdSendDirection(direction);
        }
    }
    /// <summary>
    /// Builds the snapshot in a local struct and assigns it once at the end, so the synced field
    /// changes through one assignment that the networking layer can detect and send.
    /// </summary>
    public void Sync()
    {
        BodyParts sync = new BodyParts();
        sync.headPos = charParts.head.position;
        sync.headRot = charParts.head.rotation;

        sync.spineUpperPos = charParts.spineUpper.position;
        sync.spineUpperRot = charParts.spineUpper.rotation;

        sync.spineLowerPos = charParts.spineLower.position;
        sync.spineLowerRot = charParts.spineLower.rotation;

        sync.leftHandLowerPos = charParts.leftHandLower.position;
        sync.leftHandLowerRot = charParts.leftHandLower.rotation;

        sync.leftHandUpperPos = charParts.leftHandUpper.position;
        sync.leftHandUpperRot = charParts.leftHandUpper.rotation;

        sync.rightHandLowerPos = charParts.rightHandLower.position;
        sync.rightHandLowerRot = charParts.rightHandLower.rotation;

        sync.rightHandUpperPos = charParts.rightHandUpper.position;
        sync.rightHandUpperRot = charParts.rightHandUpper.rotation;

        sync.leftLegLowerPos = charParts.leftLegLower.position;
        sync.leftLegLowerRot = charParts.leftLegLower.rotation;

        sync.leftLegUpperPos = charParts.leftLegUpper.position;
        sync.leftLegUpperRot = charParts.leftLegUpper.rotation;

        sync.rightLegLowerPos = charParts.rightLegLower.position;
        sync.rightLegLowerRot = charParts.rightLegLower.rotation;

        sync.rightLegUpperPos = charParts.rightLegUpper.position;
        sync.rightLegUpperRot = charParts.rightLegUpper.rotation;

        bodyParts = sync;
    }
    /// <summary>
    /// Each line moves a part a fixed fraction of the way toward its synced target per call. With a
    /// fixed step of 0.02 s the fraction is 0.4, so a part 1 unit off is 0.6 off after one call and
    /// 0.36 after two. Update calls this once per rendered frame, so the gap shrinks per frame, not
    /// per second.
    /// </summary>
    public void ReSync()
    {
        charParts.head.position = Vector3.Lerp(charParts.head.position, bodyParts.headPos, Time.fixedDeltaTime * 20);
        charParts.head.rotation = Mathf.Lerp(charParts.head.rotation, bodyParts.headRot, Time.fixedDeltaTime * 20);

        charParts.spineUpper.position = Vector3.Lerp(charParts.spineUpper.position, bodyParts.spineUpperPos, Time.fixedDeltaTime * 20);
        charParts.spineUpper.rotation = Mathf.Lerp(charParts.spineUpper.rotation, bodyParts.spineUpperRot, Time.fixedDeltaTime * 20);

        charParts.spineLower.position = Vector3.Lerp(charParts.spineLower.position, bodyParts.spineLowerPos, Time.fixedDeltaTime * 20);
        charParts.spineLower.rotation = Mathf.Lerp(charParts.spineLower.rotation, bodyParts.spineLowerRot, Time.fixedDeltaTime * 20);

        charParts.leftHandLower.position = Vector3.Lerp(charParts.leftHandLower.position, bodyParts.leftHandLowerPos, Time.fixedDeltaTime * 20);
        charParts.leftHandLower.rotation = Mathf.Lerp(charParts.leftHandLower.rotation, bodyParts.leftHandLowerRot, Time.fixedDeltaTime * 20);

        charParts.leftHandUpper.position = Vector3.Lerp(charParts.leftHandUpper.position, bodyParts.leftHandUpperPos, Time.fixedDeltaTime * 20);
        charParts.leftHandUpper.rotation = Mathf.Lerp(charParts.leftHandUpper.rotation, bodyParts.leftHandUpperRot, Time.fixedDeltaTime * 20);

        charParts.rightHandLower.position = Vector3.Lerp(charParts.rightHandLower.position, bodyParts.rightHandLowerPos, Time.fixedDeltaTime * 20);
        charParts.rightHandLower.rotation = Mathf.Lerp(charParts.rightHandLower.rotation, bodyParts.rightHandLowerRot, Time.fixedDeltaTime * 20);

        charParts.rightHandUpper.position = Vector3.Lerp(charParts.rightHandUpper.position, bodyParts.rightHandUpperPos, Time.fixedDeltaTime * 20);
        charParts.rightHandUpper.rotation = Mathf.Lerp(charParts.rightHandUpper.rotation, bodyParts.rightHandUpperRot, Time.fixedDeltaTime * 20);

        charParts.leftLegLower.position = Vector3.Lerp(charParts.leftLegLower.position, bodyParts.leftLegLowerPos, Time.fixedDeltaTime * 20);
        charParts.leftLegLower.rotation = Mathf.Lerp(charParts.leftLegLower.rotation, bodyParts.leftLegLowerRot, Time.fixedDeltaTime * 20);

        charParts.leftLegUpper.position = Vector3.Lerp(charParts.leftLegUpper.position, bodyParts.leftLegUpperPos, Time.fixedDeltaTime * 20);
        charParts.leftLegUpper.rotation = Mathf.Lerp(charParts.leftLegUpper.rotation, bodyParts.leftLegUpperRot, Time.fixedDeltaTime * 20);

        charParts.rightLegLower.position = Vector3.Lerp(charParts.rightLegLower.position, bodyParts.rightLegLowerPos, Time.fixedDeltaTime * 20);
        charParts.rightLegLower.rotation = Mathf.Lerp(charParts.rightLegLower.rotation, bodyParts.rightLegLowerRot, Time.fixedDeltaTime * 20);

        charParts.rightLegUpper.position = Vector3.Lerp(charParts.rightLegUpper.position, bodyParts.rightLegUpperPos, Time.fixedDeltaTime * 20);
        charParts.rightLegUpper.rotation = Mathf.Lerp(charParts.rightLegUpper.rotation, bodyParts.rightLegUpperRot, Time.fixedDeltaTime * 20);
    }

    /// <summary>
    /// Runs on the server when the owning client calls it; the Vector3 is stored into a Vector2
    /// field, so its z is dropped.
    /// </summary>
    [Command]
    void CmdSendDirection(Vector3 dir)
    {
        moveDirection = dir;
    }

    /// <summary>
    /// One snapshot of eleven parts, each as a 2D position and a single float angle, small enough
    /// to travel as one synced value.
    /// </summary>
    public struct BodyParts
    {
        public Vector2 spineUpperPos;
        public float spineUpperRot;
        public Vector2 spineLowerPos;
        public float spineLowerRot;

        public Vector2 headPos;
        public float headRot;

        public Vector2 leftHandUpperPos;
        public float leftHandUpperRot;
        public Vector2 leftHandLowerPos;
        public float leftHandLowerRot;

        public Vector2 rightHandUpperPos;
        public float rightHandUpperRot;
        public Vector2 rightHandLowerPos;
        public float rightHandLowerRot;

        public Vector2 leftLegUpperPos;
        public float leftLegUpperRot;
        public Vector2 leftLegLowerPos;
        public float leftLegLowerRot;

        public Vector2 rightLegUpperPos;
        public float rightLegUpperRot;
        public Vector2 rightLegLowerPos;
        public float rightLegLowerRot;
    }
}
