/*
 * Applies a used perk to the player character. UsePeark dispatches on the PearkType to a handler
 * that changes this object's weapons, its params or its child objects, or asks GameController to
 * kill everything. The static instance lets Peark buttons reach it. Only the bubble is timed, and
 * a coroutine hides it again.
 */
using UnityEngine;
using System.Collections;

public class CharacterPearks : MonoBehaviour 
{
	/// <summary>
	/// Set in Start, so callers reach it only after this component has started.
	/// </summary>
	public static CharacterPearks instance;
	
	private CharacterWeapons weapons;
	private CharacterParams charParams;
	
	[SerializeField]
	private GameObject[] armors;
	[SerializeField]
	private GameObject bubble;

	[Header("Effects")]
	[SerializeField]
	private ParticleSystem explosionEffect;
	[SerializeField]
	private ParticleSystem waterEffect;
	
	private void Start () 
	{
		instance = this;
		
		weapons = this.GetComponent<CharacterWeapons>();
		charParams = this.GetComponent<CharacterParams>();
	}
	
	/// <summary>
	/// A type with no case falls to default and has no effect.
	/// </summary>
	public void UsePeark(Peark.PearkType pearkType)
	{
		switch (pearkType)
		{
			case Peark.PearkType.Bubble:	
				this.Bubble();
			break;
			case Peark.PearkType.Armor:
                this.Armor();
			break;
			case Peark.PearkType.Heal:
                this.Heal();
			break;
			case Peark.PearkType.KillAll:
                this.KillAll();
			break;
			case Peark.PearkType.SpeedUP:
                this.SpeedUP();
			break;
			case Peark.PearkType.Weapon:
                this.MakeWeapon();
            break;
            default:
            break;
		}
	}
	
	private void Bubble()
	{
		bubble.SetActive(true);
		// The bubble is hidden again 15 seconds later; a second use while one is active restarts
		// the timer.
		StopAllCoroutines();
		StartCoroutine(this.IDestroyBubble());
	}
	
	private void Armor()
	{
		// The int overload of Random.Range excludes its upper bound, so any armor index from 0 to
		// Length-1 can be chosen. An empty array has no valid index.
		armors[Random.Range(0, armors.Length)].SetActive(true);
	}
	
	private void Heal()
	{
		Debug.Log("Heal");
		// Healing always restores full health, whatever the current value.
		charParams.health = charParams.maxHealth;
	}
	
	private void KillAll()
	{
        Debug.Log("KillAll");
        GameController.instance.KillAll();
	}
	
	private void SpeedUP()
	{
        Debug.Log("SpeedUP");
		// Each use doubles the speed again and nothing here undoes it: two uses make the speed
		// four times its base.
		charParams.movementSpeed *= 2;
        explosionEffect.Play();
    }
	
	private void MakeWeapon()
	{
        Debug.Log("Random weapons");
        weapons.MakeRandomWeapon();
    }
	
	private IEnumerator IDestroyBubble()
	{
		yield return new WaitForSeconds(15);
		bubble.SetActive(false);
	}
}
