/*
 * Represents one perk button in play. Its count is loaded from PlayerPrefs under the enum name,
 * and a use, from a click or the useKeyCode key, decrements and saves the count before
 * CharacterPearks applies the effect. isUsed, unless allowMultiUse is set, limits the perk to one
 * use.
 */
using UnityEngine;
using UnityEngine.UI;

public class Peark : MonoBehaviour 
{
	/// <summary>
	/// The names are PlayerPrefs keys for saved counts, shared with PearkInShop, so renaming a
	/// member loses its stored count.
	/// </summary>
	public enum PearkType
	{
		Bubble		=	0,
		Armor		=	1,
		SpeedUP		=	2,
		Heal		=	3,
		KillAll		=	4,
        Weapon      =   5
	}
	
	public PearkType peark;
	public int pearkCount;
	
	private Text pearkCountText;
	private Image pearkImage;
	private Animator anim;
	
	[Header("Params")]
	public bool isUsed;
	public bool allowMultiUse;
	public KeyCode useKeyCode;
	
	private void Start () 
	{
		// With more than one child, the count text is taken from the second child; otherwise the
		// first Text found in the children is used.
		if (this.transform.childCount > 1)
		{
            pearkCountText = this.transform.GetChild(1).GetComponent<Text>();
        }
		else
		{
			pearkCountText = this.GetComponentInChildren<Text>();
		}

        pearkCount = PlayerPrefs.GetInt(peark.ToString());
		pearkImage = this.GetComponent<Image>();
		anim = this.GetComponent<Animator>();
		UpdateUI();
	}
	
	private void Update()
	{
		if (Input.GetKeyDown(useKeyCode) && !isUsed)
		{
			UsePeark();
		}
	}

	public void UsePeark()
	{
		if (pearkCount <= 0 || isUsed)
		{
			anim.Play("Failed");
			return;
		}

        // allowMultiUse keeps isUsed false, so the perk stays usable while its count lasts.
        // Otherwise the first use locks it.
        if (allowMultiUse)
        {
            isUsed = false;
        }
        else
        {
            isUsed = true;
        }

        pearkCount--;
		PlayerPrefs.SetInt(peark.ToString(), pearkCount);
		
		CharacterPearks.instance.UsePeark(peark);
		anim.Play("Buy");
		UpdateUI();
	}

	private void UpdateUI()
	{
		if (pearkCount <= 0 || isUsed)
		{
			pearkImage.color = Color.gray;
		}

		pearkCountText.text = pearkCount.ToString();
	}
}
