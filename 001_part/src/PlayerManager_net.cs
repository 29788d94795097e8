/*
 * Keeps a static registry of networked players keyed by "_Player " plus net ID. On each physics
 * step it picks, among living players, the one furthest behind relative to the enemy (lastPlayer)
 * and the one furthest ahead (firstPlayer). Reads Enemy_net.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager_net : MonoBehaviour
{

    public static Dictionary<string, PlayerAbilities_net> players = new Dictionary<string, PlayerAbilities_net>();
    public static bool localPlayerIsDead = false;

    public static PlayerAbilities_net lastPlayer;
    public static PlayerAbilities_net firstPlayer;

    private void FixedUpdate()
    {
        if (players.Count > 0)
        {

            // Zero doubles as "not set yet". For example, distances 5, 12 and 3 give lastPlayer at
            // 3 and firstPlayer at 12; dead players never set either.
            float minDistance = 0;
            float maxDistance = 0;
            float distance;
            lastPlayer = null;
            firstPlayer = null;
            foreach (KeyValuePair<string, PlayerAbilities_net> _player in players)
            {
                distance = _player.Value.gameObject.transform.position.x - Enemy_net.Instance.transform.position.x;
                if (distance < minDistance || minDistance == 0)
                {
                    if (!_player.Value.dead)
                    {
                        minDistance = distance;
                        lastPlayer = _player.Value;
                    }
                }
                if (distance > maxDistance || maxDistance == 0)
                {
                    if (!_player.Value.dead)
                    {
                        maxDistance = distance;
                        firstPlayer = _player.Value;
                    }
                }
            }
        } else {
            lastPlayer = null;
            firstPlayer = null;
        }
    }

    
    public static void RegisterPlayer(string _netID, PlayerAbilities_net _player) {
        // Renames the GameObject to its key so UnregisterPlayer can take that name. Dictionary.Add
        // throws if the same ID registers twice.
        string _playerID = "_Player " + _netID;
        players.Add(_playerID, _player);
        _player.transform.name = _playerID;

    }


    public static void UnregisterPlayer(string playerName) {
        // Removing a name that is not present just returns false.
        players.Remove(playerName);
    }
}
