/*
 * Steers an AI ragdoll by pushing its head toward a point with a force whose size is always
 * movementSpeed. A self-restarting coroutine alternates between two phases. First it picks a
 * random point near the target, or the world origin when goToCenter is set, and heads there for 1
 * to 3 seconds. Then it chases the target itself for 4 to 7 seconds and begins again.
 */
using UnityEngine;
using System.Collections;

public class CharacterAIController : MonoBehaviour {
    public Transform target;
    public bool goToCenter;
    private CharacterParts charParts;
    private CharacterParams charParams;
    private Vector3 movePos = Vector3.zero;
    private bool moveToTarget = false;
    void Awake()
    {
        charParts = GetComponent<CharacterParts>();
        charParams = GetComponent<CharacterParams>();
        if (target == null)
        {
            // Defaults to the Head child of the object tagged Player.
            target = GameObject.FindGameObjectWithTag("Player").transform.Find("Head");
        }
        StartCoroutine(RandomMove());
    }
    public void FixedUpdate()
    {
        // Direction from the head to the current point, normalized so the force does not depend on
        // distance.
        Vector3 v = -(charParts.head.transform.position - (moveToTarget ? target.transform.position : movePos)).normalized;
        v *= charParams.movementSpeed;
        charParts.head.AddForce(v);
    }
    IEnumerator RandomMove()
    {
        moveToTarget = false;
        if (!goToCenter)
        {
            // Integer Random.Range excludes its upper bound, so offsets run from -15 to 14
            // horizontally and from 0 to 14 upward.
            movePos = target.transform.position + new Vector3(Random.Range(-15, 15), Random.Range(0, 15));
        }
        else
        {
            movePos = Vector3.zero;
        }
        yield return new WaitForSeconds(Random.Range(1f, 3f));
        moveToTarget = true;
        yield return new WaitForSeconds(Random.Range(4f, 7f));
        // Starts a fresh coroutine instead of looping, so the cycle continues until this
        // component's coroutines are stopped.
        StartCoroutine(RandomMove());
    }
    public void OnDrawGizmos()
    {
        if (!moveToTarget)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawWireSphere(movePos, 0.5f);
        }else if (target != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere((target).transform.position, 0.5f);
        }
    }
}
