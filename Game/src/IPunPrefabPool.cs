using UnityEngine;


/// <summary>
/// Used by PhotonNetwork.Instantiate and Destroy to handle objects manually. 
/// </summary>
/// <remarks>
/// A Pool to handle how instances are created (or reused). Also known as: Object Pool.
/// 
/// New implementations must deal with the setup of instantiated GameObjects as done in 
/// the method: PhotonNetwork.Instantiate.
/// </remarks>
public interface IPunPrefabPool
{
    ///<summary>Called to get an instance of a prefab (from a pool, if possible).</summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    ///<summary>Called to destroy an instance of a networked GameObject. This method gets used for all clients.</summary>
    void Destroy(GameObject gameObject);
}
