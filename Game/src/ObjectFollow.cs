/*
 * Moves this object toward a target on each physics step, starting at the target's position in
 * Awake.
 */
using UnityEngine;

public class ObjectFollow : MonoBehaviour
{
	[SerializeField]
	private GameObject target;
	
	private void Awake()
	{
		this.transform.position = this.target.transform.position;
	}
	
	void FixedUpdate()
	{
		// The factor is 0.02 × 30 = 0.6 at the default fixed step, so each step closes 60% of the
		// remaining gap.
		this.transform.position = Vector3.Lerp(this.transform.position, this.target.transform.position, (Time.fixedDeltaTime*30.0f));
	}
}
