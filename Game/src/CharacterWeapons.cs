/*
 * Gives a character a weapon prefab in each upper arm. In Start, a Player-tagged character takes
 * the weapon type saved under SelectedWeapon for both hands, or none when nothing is saved; other
 * characters keep the types set on the component. MakeWeapon loads Weapons/ plus the type name
 * from Resources, aligns the weapon with the arm, parents it and places it at the weapon's offset,
 * mirroring the right-hand copy. MakeRandomWeapon clears each arm's first child and rebuilds with
 * random types.
 */
using UnityEngine;
using System;

public class CharacterWeapons : MonoBehaviour {

    private CharacterParts charParts;
    public Weapon.WeaponType leftHand = Weapon.WeaponType.None, rightHand = Weapon.WeaponType.None;

    // Use this for initialization
    void Start() {
        //This action for Player
        if (transform.tag == "Player")
        {
            //Take weapon from PlayerPrefs
            string selectedWeapon = PlayerPrefs.GetString("SelectedWeapon");
            // An empty or missing preference means unarmed; a stored name that is not a WeaponType
            // member makes Enum.Parse throw.
            if (String.IsNullOrEmpty(selectedWeapon))
            {
                leftHand = Weapon.WeaponType.None;
                rightHand = leftHand;
            }
            else
            {
                leftHand = (Weapon.WeaponType)Enum.Parse(typeof(Weapon.WeaponType), PlayerPrefs.GetString("SelectedWeapon"));
                rightHand = leftHand;
            }
        }
        charParts = GetComponent<CharacterParts>();
        MakeWeapon();
    }
    // Instantiate Weapon
    private void MakeWeapon()
    {
        if (leftHand != Weapon.WeaponType.None)
        {
            GameObject weapon = (GameObject)Instantiate(Resources.Load("Weapons/" + leftHand.ToString()));
            // The weapon is turned 90 degrees relative to the arm, and SetParent keeps world pose,
            // so that rotation survives parenting.
            weapon.transform.rotation = charParts.leftHandUpper.transform.rotation * Quaternion.Euler(0, 0, 90);
            weapon.transform.SetParent(charParts.leftHandUpper.transform, true);
            weapon.transform.localPosition = weapon.GetComponent<Weapon>().offset;
            Vector3 v = weapon.transform.localScale;
            // Negating the y scale mirrors the weapon vertically in its local frame.
            weapon.transform.localScale = new Vector3(v.x, -v.y, v.z);
        }
        if (rightHand != Weapon.WeaponType.None)
        {
            GameObject weapon2 = (GameObject)Instantiate(Resources.Load("Weapons/" + rightHand.ToString()));
            weapon2.transform.rotation = charParts.rightHandUpper.transform.rotation * Quaternion.Euler(0, 0, 90);
            weapon2.transform.SetParent(charParts.rightHandUpper.transform, true);
            // Unlike the left hand, the offset's y is negated and the scale is flipped in both x
            // and y.
            Vector3 v = weapon2.GetComponent<Weapon>().offset;
            v.y *= -1f;
            weapon2.transform.localPosition = v;
            Vector3 v2 = weapon2.transform.localScale;
            weapon2.transform.localScale = new Vector3(-v2.x, -v2.y, v2.z);
        }
    }
    // Random Weapon selector
    [ContextMenu("MakeRandom")]
    public void MakeRandomWeapon()
    {
        // Removes the first child of each upper arm. Destroy completes after the current frame, so
        // the old and new weapons coexist until then.
        if (charParts.leftHandUpper.transform.childCount > 0)
        {
            Transform t = charParts.leftHandUpper.transform.GetChild(0);
            if (t != null)
            {
                Destroy(t.gameObject);
            }
        }
        if (charParts.rightHandUpper.transform.childCount > 0)
        {
            Transform t = charParts.rightHandUpper.transform.GetChild(0);
            if (t != null)
            {
                Destroy(t.gameObject);
            }
        }
        // Each hand is drawn independently and may come out as None, which leaves that hand empty.
        leftHand = RandomEnumValue<Weapon.WeaponType>();
        rightHand = RandomEnumValue<Weapon.WeaponType>();
        MakeWeapon();
    }
    // CodeSource from http://stackoverflow.com/questions/1134565/how-can-i-pick-a-random-value-of-an-enum
    private static T RandomEnumValue<T>()
    {
        var v = Enum.GetValues(typeof(T));
        // Enum.GetValues lists every member, and integer Random.Range excludes its upper bound, so
        // every index from 0 to Length-1 can be chosen.
        return (T)v.GetValue(UnityEngine.Random.Range(0, v.Length));
    }
}
