/*
 * Trigger zone that, on its first Player contact, disables its own collider and runs the camera's
 * ChangeAreaSizeCR with verticalAreaSize.
 */
using UnityEngine;

public class AreaSize: MonoBehaviour {
    public float verticalAreaSize;
    CameraFollow cameraScript;

    private void Start() {
        cameraScript = CameraFollow.Instance;
        GetComponent<BoxCollider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player") {
            GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(cameraScript.ChangeAreaSizeCR(verticalAreaSize));
        }
    }
}
