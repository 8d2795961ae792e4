/*
 * On network instantiation, enables NetworkRigidbody only on copies this client doesn't own.
 */
using UnityEngine;

public class NetworkInit : UnityBehaviour
{
    protected override void OnNetworkInstantiate(NetworkMessageInfo msg)
    {
        var networkRigidbody = GetComponent<NetworkRigidbody>();
        networkRigidbody.enabled = !networkView.isMine;
    }
}
