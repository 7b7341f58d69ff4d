/*
 * Shop screen singleton: UpdateUI shows the PlayerPrefs Money value (0 if unset), and the open
 * methods call Fade on one FadeGroup and UnFade on another to switch between item selection and
 * the weapons or perks shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour
{
    public static ShopUI instance;

    [SerializeField]
    Text moneyText;
    [SerializeField]
    FadeGroup weaponsGroup;
    [SerializeField]
    FadeGroup perksGroup;
    [SerializeField]
    FadeGroup selectItemsGroup;

    void Awake()
    {
        instance = this;
    }

    public void UpdateUI()
    {
        moneyText.text = PlayerPrefs.GetInt("Money").ToString();
    }


    public void OpenWeaponsShop()
    {
        selectItemsGroup.Fade();
        weaponsGroup.UnFade();
    }

    public void OpenPerksShop()
    {
        selectItemsGroup.Fade();
        perksGroup.UnFade();
    }

    public void OpenSelectItem()
    {
        // Both shop groups are faded because the caller may come from either one.
        perksGroup.Fade();
        weaponsGroup.Fade();
        selectItemsGroup.UnFade();
    }
}
