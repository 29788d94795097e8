/*
 * Holds scene references for three checkpoints, the player, the enemy and time control, plus
 * tuning values for easy mode, enemy distance at a checkpoint and test starts. The lifecycle
 * methods and helpers shown here have empty bodies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OnStartLoader : MonoBehaviour
{
    public static OnStartLoader Instance { get { return instance; } }
    private static OnStartLoader instance = null;

    private GameObject checkpoint1;
    private GameObject checkpoint2;
    private GameObject checkpoint3;

    private GameObject player;
    private PlayerAbilities playerAbilities;
    private GameObject enemy;
    private Enemy enemyScript;
    private GameObject timeControl;

    public float easyModeTimeScaleDeacrease = 0.1f;
    public float enemyDistanceOnCp = 20;
    public bool testMode;
    private NewController playerController;

    public int testStartFromCheckpoint = 0;
    public int testLifes = 3;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
    }

    IEnumerator WaitAndCounter(string checkpoint)
    {
        // Yields one frame, after which the coroutine ends.
        yield return null;
    }

    void WaitAndCounterTest()
    {
    }

    private void MovePlayerToCheckpoint()
    {
    }
}
