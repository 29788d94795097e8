/*
 * Starts the pug cutscene when the player enters this trigger and ends it when the pug reaches it
 * or the player skips with Escape or Action1. TurnOn blocks pausing, hides the canvas, activates
 * playerBlock, disables the player's NewController and the boosters, and stops the Enemy singleton
 * moving right. TurnOff reverts each of those and deactivates the pug.
 */
using UnityEngine;
using InControl;

public class PugTrigger : MonoBehaviour
{
    public PugRunning pug;
    public Canvas canvas;
    public GameObject playerBlock;

    private bool endAnimation = false;

    private void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.gameObject.tag)
        {
            case "Player":
                TurnOn();
                break;

            case "Pug":
                TurnOff();
                break;
        }
    }

    private void Update()
    {
        // Either Escape or an Action1 press on the active InControl device counts as a skip.
        if (Input.GetKeyDown(KeyCode.Escape) || InputManager.ActiveDevice.GetControl(InputControlType.Action1).WasPressed)
        {
            // Skipping works only while the cutscene runs.
            if(endAnimation)
            {
                TurnOff();
                // PugEnd also calls TurnOff on its own pugTrigger.
                pug.PugEnd();
            }
        }
    }

    void TurnOn ()
    {
        endAnimation = true;
        PauseGame.Instance.pauseAllowed = false;
        pug.PugStart();
        canvas.enabled = false;
        playerBlock.SetActive(true);
        Debug.Log(GameObject.FindGameObjectWithTag("Player").GetComponent<NewController>());
        GameObject.FindGameObjectWithTag("Player").GetComponent<NewController>().enabled = false;
        BoostersController.Instance.boostersActive = false;
        Enemy.Instance.moveRight = false;
        // The trigger switches off its own collider and TurnOff does not turn it back on, so the
        // cutscene starts only once.
        GetComponent<BoxCollider2D>().enabled = false;
    }

    public void TurnOff ()
    {
        endAnimation = false;
        PauseGame.Instance.pauseAllowed = true;
        canvas.enabled = true;
        playerBlock.SetActive(false);
        GameObject.FindGameObjectWithTag("Player").GetComponent<NewController>().enabled = true;
        BoostersController.Instance.boostersActive = true;
        Enemy.Instance.moveRight = true;

        pug.gameObject.SetActive(false);
    }
}
