/*
 * Base weapon component holding a position offset and a WeaponType, which defaults to None.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
    public enum WeaponType
    {
        Pistol, Stick, Katana, AK47, None, WaterGun, Wood, Pan, Bulawa, Dubinka, Molot, Nojik, Stick2, Sword, Sword2
    }

    public Vector3 offset;

    public WeaponType weaponType = WeaponType.None;
}
