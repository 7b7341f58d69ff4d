/*
 * Singleton set in Start that refreshes every listed WeaponInShop and then ShopUI's money text.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponShop : MonoBehaviour
{
    public static WeaponShop instance;

    [SerializeField]
    List<WeaponInShop> weapons;

    void Start()
    {
        instance = this;
        UpdateUI();
    }

    public void UpdateUI()
    {
        foreach (var item in weapons)
        {
            item.UpdateUI();
        }
        ShopUI.instance.UpdateUI();
    }

    /// <summary>
    /// Editor menu helper that clears ownership keys built from each entry's GameObject name, which
    /// matches WeaponInShop's keys when the name equals its type.
    /// </summary>
    [ContextMenu("DisableAllWeapons")]
    void DisableAllWeapons()
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            PlayerPrefs.SetInt("Weapon_" + weapons[i].name, 0);
        }
    }
}
