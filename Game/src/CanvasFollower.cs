/*
 * Each late update moves this object part of the way toward the target position plus offset, at a
 * rate per frame set by smooth times the fixed timestep.
 */
using UnityEngine;

public class CanvasFollower : MonoBehaviour {
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float smooth;
    [SerializeField]
    private Vector3 offset;
    public void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, target.position + offset, Time.fixedDeltaTime * smooth);
    }
}
