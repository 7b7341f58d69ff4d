/*
 * Moves the camera each frame toward the average position of its targets, with a z offset that
 * grows with the camera's distance from the first target, and eases its rotation back to zero.
 * When inXRay is set, it instead closes in on xRayTarget from 2 units in front. Both paths lerp by
 * fixedDeltaTime times a speed, so each rendered frame covers a fixed fraction of the remaining
 * gap.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCamera : MonoBehaviour
{
    private Camera cam;
    public float speed;
    public float rotationSpeed;
    public bool inXRay;
    internal Transform xRayTarget;
    public List<Transform> targets = new List<Transform>();
    public float minSize = -10f, maxSize = 10f;

    private void Awake()
    {
        cam = GetComponent<Camera>();
    }

    public void LateUpdate()
    {
        if (!inXRay)
        {
            if (targets.Count < 1)
                return;

            Vector3 sp = Vector3.zero;
            float deltaY = transform.position.y - targets[0].position.y;
            // deltaZ is the distance to the first target in the XY plane plus 5; a target 3 units
            // away gives 8.
            float deltaZ = Vector3.Distance(new Vector3(transform.position.x, transform.position.y, 0), new Vector3(targets[0].position.x, targets[0].position.y, 0)) + 5;

            foreach (var target in targets)
            {
                sp += target.position;
            }

            sp /= targets.Count;
            // Clamp keeps z between minSize and maxSize, -10 and 10 with the defaults; the computed
            // value is always negative, landing between -10 and 0.
            sp.z = Mathf.Clamp(-deltaZ - Mathf.Abs(deltaY), minSize, maxSize);

            transform.position = Vector3.Lerp(transform.position, sp, Time.fixedDeltaTime * speed);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, 0), Time.fixedDeltaTime * rotationSpeed);
        }
        else
        {
            // xRayTarget must be set whenever inXRay is true; XRay sets and clears the two
            // together.
            transform.position = Vector3.Lerp(transform.position, xRayTarget.position + new Vector3(0, 0, -2), Time.fixedDeltaTime * speed);
        }
    }
}
