/*
 * Sets up a networked player object on each client. It registers the player's PlayerAbilities_net
 * under its network id with PlayerManager_net, then Start treats local and remote copies
 * differently. Remote copies get the listed components disabled, are retagged and made non-solid,
 * while the local copy hooks the progress bar, camera and boosters to itself.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.Networking;

public class PlayerSetup : NetworkBehaviour
{

    [SerializeField]
    public Behaviour[] componentsToDisable;

    PlayerAbilities_net player;

    /// <summary>
    /// Start uses the player reference assigned here.
    /// </summary>
    public override void OnStartClient()
    {
        base.OnStartClient();

        string _netID = GetComponent<NetworkIdentity>().netId.ToString();
        player = GetComponent<PlayerAbilities_net>();

        PlayerManager_net.RegisterPlayer(_netID,player);
    }

    void Start()
    {
        player.StartPlayer();

        if (!isLocalPlayer)
        {
            DisableComponents();
            SetupRemotePlayer();
            Debug.Log("---------Player joined------");
        }
        else
        {
            StartingObjects();
        }
    }
    
    private void StartingObjects()
    {
        ProgressBar_net.Instance.StartProgressBar(player);
        CameraFollow_net.Instance.OnPlayerSpawn(player);
        BoostersController_net.Instance.StartBoostersController(player);
    }

    private void DisableComponents()
    {
        for (int i = 0; i < componentsToDisable.Length; i++)
        {
            componentsToDisable[i].enabled = false;
        }
    }

    private void SetupRemotePlayer()
    {
        gameObject.tag = "RemotePlayer";
        // Remote copies lose the solid child collider and their box collider becomes a trigger, so
        // they no longer physically block anything.
        transform.Find("RoughCollider").gameObject.SetActive(false);
        GetComponent<BoxCollider2D>().isTrigger = true;
        ProgressBar_net.Instance.AddRemotePlayer(player);
    }
}
