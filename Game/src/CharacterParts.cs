/*
 * Collects a ragdoll's eleven rigidbody segments in a fixed order and converts them to and from a
 * compact snapshot for multiplayer. GetTransforms packs each segment as a Vector3 holding world x,
 * y and rotation in degrees. SetTransforms stores a received snapshot, and each physics step then
 * eases every segment's position and rotation toward it. The transforms list built in Awake uses
 * the same order as the snapshot indices, so both sides must keep that order.
 */
using UnityEngine;
using System.Collections.Generic;
// Character instantiate all bodyPart
// Send all data about bodyParts
// Smooth movement for Server & Client multiplayer character
public class CharacterParts : MonoBehaviour {

    [Header("Spine")]
    public Rigidbody2D spineUpper;
    public Rigidbody2D spineLower;

    [Header("Head")]
    public Rigidbody2D head;

    [Header("Left Hand")]
    public Transform leftHand;
    public Rigidbody2D leftHandUpper;
    public Rigidbody2D leftHandLower;

    [Header("Right Hand")]
    public Transform rightHand;
    public Rigidbody2D rightHandUpper;
    public Rigidbody2D rightHandLower;

    [Header("Left Leg")]
    public Transform leftLeg;
    public Rigidbody2D leftLegUpper;
    public Rigidbody2D leftLegLower;

    [Header("Right Leg")]
    public Transform rightLeg;
    public Rigidbody2D rightLegUpper;
    public Rigidbody2D rightLegLower;

    [Header("Other:")]
    public SpriteRenderer healthSprite;

    /// <summary>
    /// Latest received snapshot; while null, FixedUpdate leaves local physics alone.
    /// </summary>
    private Vector3[] lastData;

    /// <summary>
    /// Index i here matches index i of every snapshot.
    /// </summary>
    public List<Transform> transforms = new List<Transform>();

    // Add all body parts
    void Awake()
    {
        transforms.Add(spineUpper.transform);
        transforms.Add(spineLower.transform);
        transforms.Add(head.transform);
        transforms.Add(leftHandUpper.transform);
        transforms.Add(leftHandLower.transform);
        transforms.Add(rightHandUpper.transform);
        transforms.Add(rightHandLower.transform);
        transforms.Add(leftLegUpper.transform);
        transforms.Add(leftLegLower.transform);
        transforms.Add(rightLegUpper.transform);
        transforms.Add(rightLegLower.transform);
    }
    // In multyplayer mode
    public void SetTransforms(Vector3[] data)
    {
        lastData = data;
    }
    public void FixedUpdate()
    {
        if (lastData != null)
        {
            // Each step, position closes a fraction of the gap equal to the fixed timestep times
            // 20, which is 0.4 at the default 0.02 timestep, and rotation closes the timestep
            // times 30. The z of each entry carries the angle, not depth.
            for (int i = 0; i < lastData.Length; i++)
            {
                // Vector2.Lerp drops z, so the stored angle never enters the position and the
                // segment's z becomes 0.
                transforms[i].position = Vector2.Lerp(transforms[i].position, lastData[i], Time.fixedDeltaTime * 20);
                transforms[i].rotation = Quaternion.Lerp(transforms[i].rotation, Quaternion.Euler(0, 0, lastData[i].z), Time.fixedDeltaTime * 30);
            }
        }
    }
    // Send data about all parts
    public Vector3[] GetTransforms()
    {
        // Eleven entries in the same order as transforms; Rigidbody2D.rotation is in degrees,
        // matching Quaternion.Euler on the receiving side.
        Vector3[] loadDatas = new Vector3[11];

        loadDatas[0] = new Vector3(spineUpper.position.x, spineUpper.position.y, spineUpper.rotation);
        loadDatas[1] = new Vector3(spineLower.position.x, spineLower.position.y, spineLower.rotation);
        loadDatas[2] = new Vector3(head.position.x, head.position.y, head.rotation);

        loadDatas[3] = new Vector3(leftHandUpper.position.x, leftHandUpper.position.y, leftHandUpper.rotation);
        loadDatas[4] = new Vector3(leftHandLower.position.x, leftHandLower.position.y, leftHandLower.rotation);

        loadDatas[5] = new Vector3(rightHandUpper.position.x, rightHandUpper.position.y, rightHandUpper.rotation);
        loadDatas[6] = new Vector3(rightHandLower.position.x, rightHandLower.position.y, rightHandLower.rotation);

        loadDatas[7] = new Vector3(leftLegUpper.position.x, leftLegUpper.position.y, leftLegUpper.rotation);
        loadDatas[8] = new Vector3(leftLegLower.position.x, leftLegLower.position.y, leftLegLower.rotation);

        loadDatas[9] = new Vector3(rightLegUpper.position.x, rightLegUpper.position.y, rightLegUpper.rotation);
        loadDatas[10] = new Vector3(rightLegLower.position.x, rightLegLower.position.y, rightLegLower.rotation);

        return loadDatas;
    }
}
