/*
 * Hides a level group's purchase overlay once that group is bought. The bought flag is kept in
 * PlayerPrefs under "Buy_" plus the parent object's name, and buying deducts price from the saved
 * Money.
 */
using UnityEngine;

public class BuyLevels : MonoBehaviour 
{
	private FadeGroup fadeGroup;
	[SerializeField]
	private Animator anim;
	[SerializeField]
	private int price = 100;
	
	private void Start () 
	{
		fadeGroup = this.GetComponent<FadeGroup>();
		
		// A missing key reads as 0, so an unbought group keeps its overlay visible.
		int isBuy = PlayerPrefs.GetInt("Buy_" + this.transform.parent.name);
		if (isBuy == 1)
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(true);
		}
	}

	public void BuyThis()
	{
		int money = PlayerPrefs.GetInt("Money");
		// Equal funds are enough: with 100 Money and price 100 the purchase succeeds and leaves 0.
		if (money >= price)
		{
			fadeGroup.Fade();
			PlayerPrefs.SetInt("Buy_" + this.transform.parent.name, 1);
			PlayerPrefs.SetInt("Money", (money - price));
		}
		else
		{
			anim.Play("Failed");
		}
	}
}
