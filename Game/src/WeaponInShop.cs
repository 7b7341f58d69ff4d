/*
 * One shop entry. Awake gets its weapon type by parsing the GameObject's name, takes its image
 * from child 0 and its price text from child 2, and shows the price. BuyOrSelectWeapon selects the
 * weapon if it is already owned, buys it if the player can afford it, and otherwise plays Failed.
 * UpdateUI colors the image white if owned, gray if not, and green if selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WeaponInShop : MonoBehaviour
{
    [SerializeField]
    int price;

    Text priceText;
    string weaponName;
    Weapon.WeaponType weaponType;
    Image weaponImage;

    Animator anim;

    void Awake()
    {
        weaponName = transform.name;
        // The object name must match a member exactly, such as "Katana"; otherwise Enum.Parse
        // throws.
        weaponType = (Weapon.WeaponType)Enum.Parse(typeof(Weapon.WeaponType), weaponName);
        weaponImage = transform.GetChild(0).GetComponent<Image>();
        priceText = transform.GetChild(2).GetComponent<Text>();
        anim = GetComponent<Animator>();
        priceText.text = price.ToString();
    }

    public void BuyOrSelectWeapon()
    {
        int money = PlayerPrefs.GetInt("Money");
        int buyed = PlayerPrefs.GetInt("Weapon_" + weaponType.ToString());

        if (buyed == 1)
        {
            anim.Play("Buy");
            PlayerPrefs.SetString("SelectedWeapon", weaponType.ToString());
        }
        else
        {
            // With money 100 and price 60, the balance becomes 40 and the weapon is owned but not
            // yet selected; a second press selects it.
            if (money >= price)
            {
                anim.Play("Buy");
                PlayerPrefs.SetInt("Money", money - price);
                PlayerPrefs.SetInt("Weapon_" + weaponType.ToString(), 1);
            }
            else
            {
                anim.Play("Failed");
            }
        }
        // Refreshes every entry and the money text through the WeaponShop singleton, which must
        // already exist.
        WeaponShop.instance.UpdateUI();
    }

    public void UpdateUI()
    {
        string selectedWeapon = PlayerPrefs.GetString("SelectedWeapon");

        int buyed = PlayerPrefs.GetInt("Weapon_" + weaponType.ToString());

        if (buyed == 1)
        {
            weaponImage.color = Color.white;
        }
        else
        {
            weaponImage.color = Color.gray;
        }

        // GetString returns empty for an unset key, so nothing is green until a weapon is first
        // selected.
        if (!String.IsNullOrEmpty(selectedWeapon))
        {
            Weapon.WeaponType selecred = (Weapon.WeaponType)Enum.Parse(typeof(Weapon.WeaponType), selectedWeapon);
            if (selecred == weaponType)
            {
                // Applied after the white or gray color, so being selected overrides the ownership
                // color.
                weaponImage.color = Color.green;
            }
        }
    }
}
