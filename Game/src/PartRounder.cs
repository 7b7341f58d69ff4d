/*
 * Rounds both ends of a sprite part. Awake creates two caps from the Rounded_Part resource, places
 * one above and one below the centre, colours them like this sprite and parents them to this
 * object. Each cap's collider ignores this part's collider, and the two flags can switch off a
 * cap's CircleCollider2D.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class PartRounder : MonoBehaviour 
{
	public bool upperCollision = true;
	public bool lowerCollision = true;
	
	internal GameObject upper, lower;
	internal SpriteRenderer upperSprite, lowerSprite;

	private void Awake () 
	{
		Vector3 tempAngle = this.transform.eulerAngles;
		// The rotation is zeroed so that the offsets below run along world up. It is restored at
		// the end, and the parented caps then turn with the part.
		this.transform.eulerAngles = Vector3.zero;
		Color color = this.GetComponent<SpriteRenderer>().color;
		
		upper = Instantiate(Resources.Load("Rounded_Part")) as GameObject;
		// The caps are scaled uniformly by the part's x scale, its width.
		upper.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.x);
		// The offset is a quarter of the y scale: with localScale.y 2, the cap sits 0.5 units
		// above the centre.
		upper.transform.position = this.transform.position + Vector3.up * (this.transform.localScale.y / 4);
		upper.transform.SetParent(this.transform);
		upperSprite = upper.GetComponent<SpriteRenderer>();
		upperSprite.color = color;
        // The cap overlaps the part, so without this the two colliders would touch each other.
        Physics2D.IgnoreCollision(upper.GetComponent<Collider2D>(), this.GetComponent<Collider2D>());
        if(upperCollision == false)
        {
            upper.GetComponent<CircleCollider2D>().enabled = false;
        }

        lower = Instantiate(Resources.Load("Rounded_Part")) as GameObject;
		lower.transform.localScale = new Vector3(transform.localScale.x, transform.localScale.x, transform.localScale.x);
		lower.transform.position = this.transform.position - Vector3.up * (this.transform.localScale.y / 4);
		lower.transform.SetParent(this.transform);
		lowerSprite = lower.GetComponent<SpriteRenderer>();
		lowerSprite.color = color;
        Physics2D.IgnoreCollision(lower.GetComponent<Collider2D>(), this.GetComponent<Collider2D>());
        if (lowerCollision == false)
        {
            lower.GetComponent<CircleCollider2D>().enabled = false;
        }

        this.transform.eulerAngles = tempAngle;
    }
}
