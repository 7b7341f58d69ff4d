/*
 * Keeps a networked ragdoll in step across clients. The master client runs the physics and, every
 * physics step, broadcasts the transforms from charParts. It also pushes the head by
 * netMovementDirection. Other clients make their rigidbodies kinematic and copy the received
 * transforms. The owning client sends its input to the master, which stores it for the next step.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}


public class CharacterMPController : Photon.MonoBehaviour
{
    //Components
    CharacterParts charParts;
    CharacterParams charParams;
    
    //Movement dir
    public Vector2 netMovementDirection;
    public bool allowControll = true;

    public void Start()
    {
        //Get Components
        charParts = GetComponent<CharacterParts>();
        charParams = GetComponent<CharacterParams>();

        if (!PhotonNetwork.isMasterClient)
        {
            //Set All as Kinematic (Dominant client is handling all our physics)
            foreach (Transform transform in charParts.transforms)
            {
                transform.GetComponent<Rigidbody2D>().isKinematic = true;
            }
        }

    }

    private void FixedUpdate()
    {
        // AllViaServer also delivers the call back to the master, which SendPlayerData then skips.
        if (PhotonNetwork.isMasterClient)
        {
            //Master Client is the owner of ragdoll control
            //Send my data!
            photonView.RPC("SendPlayerData", PhotonTargets.AllViaServer, charParts.GetTransforms());

            // Force scales with movementSpeed, so a zero direction applies no push.
            if (allowControll)
            {
                //And move!
                //Just some basic movement!
                charParts.head.AddForce(netMovementDirection * charParams.movementSpeed);
            }
        }

        //Am I owner of this ragdoll?
        if (photonView.isMine && allowControll)
        {
            //Send the movement ahead!
            Vector2 movementDirection = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")).normalized;
            // Normalizing keeps diagonals from being faster, e.g. input (1,1) becomes about
            // (0.707,0.707).
            photonView.RPC("SendMovement", PhotonTargets.MasterClient, movementDirection);

        }
    }

    [PunRPC]
    public void SetControl(bool state)
    {
        // When false, the owner stops sending input and the master stops applying force.
        allowControll = state;
    }

    //This sends our world Transform to other users  || My data> other clients
    [PunRPC]
    public void SendPlayerData(Vector3[] data)
    {
        //Master Client don't need to apply RPC for himself
        if (!PhotonNetwork.isMasterClient)
        {
            charParts.SetTransforms(data);
        }
    }

    //We are sending our movement to MasterClient!
    [PunRPC]
    public void SendMovement(Vector2 movementDir)
    {
        //This is only called on Master Client of this object!
        netMovementDirection = movementDir;
    }

    [PunRPC]
    public void RpcDamage(string partName,Vector2 pos)
    {
        // Finds the first part whose name equals partName and passes the hit position to its
        // MPBodyPart.
        MPBodyPart bodypart = charParts.transforms.Find(x => x.name == partName).gameObject.GetComponent<MPBodyPart>();
        bodypart.Damage(pos);
    }

    public void OnGUI()
    {
        GUI.Label(new Rect(0, 0, 200, 100), "Ping:" + PhotonNetwork.GetPing());
    }

}
