/*
 * Sells one perk type in the shop. A successful Buy takes price from the saved Money and adds one
 * to the PlayerPrefs count stored under the perk's enum name, the count that Peark reads. The
 * display greys out at zero and refreshes ShopUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class PearkInShop : MonoBehaviour 
{
	[SerializeField]
	private Peark.PearkType pearkType;
	[SerializeField]
	private int price;

	private Text pearkCountText;
	private Image pearkImage;
	private int pearkCount;
	private Animator anim;
	
	private void Start () 
	{
		pearkCountText = this.transform.GetChild(0).GetComponent<Text>();
		pearkImage = this.GetComponent<Image>();
		anim = this.GetComponent<Animator>();
		UpdateUI();
	}

	public void Buy()
	{
		int money = PlayerPrefs.GetInt("Money");
		
		// With 50 Money and price 100 the purchase fails, and only the Failed animation plays.
		if (money >= price)
		{
			money -= price;
			PlayerPrefs.SetInt(pearkType.ToString(), PlayerPrefs.GetInt(pearkType.ToString()) + 1);
			PlayerPrefs.SetInt("Money", money);
			anim.Play("Buy");
		}
		else
		{
			anim.Play("Failed");
		}

		UpdateUI();
	}

	private void UpdateUI()
	{		
		// The count is read back from PlayerPrefs, so the display reflects the saved value.
		pearkCount = PlayerPrefs.GetInt(pearkType.ToString());

		if (pearkCount <= 0)
		{
			pearkImage.color = Color.gray;
		}
		else
		{
			pearkImage.color = Color.white;
		}

		pearkCountText.text = pearkCount.ToString();
		ShopUI.instance.UpdateUI();
	}
}
