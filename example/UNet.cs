using UnityEngine;

/// <summary>The UNet prototype's scene: one ragdoll run as host, and its copy on a pure client.</summary>
public static partial class Scenes
{
    static void UNetRagdoll()
    {
        var host = UNetCopy("Host", new Vector3(-3, 0, 0), true);
        var client = UNetCopy("Client", new Vector3(3, 0, 0), false);
        var network = Obj("Network", null).AddComponent<UNetTransport>();
        network.server = host;
        network.client = client;
    }

    static CharacterMPControllerTwo UNetCopy(string name, Vector3 position, bool host)
    {
        var ragdoll = Prefabs.Ragdoll(name, "Untagged", false);
        ragdoll.transform.position = position;
        var sync = ragdoll.AddComponent<CharacterMPControllerTwo>();
        sync.isServer = host;
        sync.isClient = true;
        sync.isLocalPlayer = host;
        return sync;
    }
}

/// <summary>The network between the two copies: each frame the server's SyncVars reach the client.</summary>
public class UNetTransport : MonoBehaviour
{
    public CharacterMPControllerTwo server, client;

    void LateUpdate()
    {
        client.DeserializeSyncVars(server.SerializeSyncVars());
    }
}
