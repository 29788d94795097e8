/*
 * When an Enemy-tagged collider enters this trigger, the game is paused and a coroutine zooms the
 * camera onto the player and back. Timers use unscaled time because Pause can set Time.timeScale
 * to 0. The coroutine waits half a second, records the camera position and tracks the player for
 * two seconds. It then holds for a tenth of a second before returning toward the recorded position
 * for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseAndZoomCamera : MonoBehaviour
{
    float smoothVelocityY;
    float smoothVelocityX;
    float smoothVelocityZ;
    public float smoothTime = 1f;
    public float smoothTime2 = 0.3f;

    Vector3 defaultPosition;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            PauseGame.Instance.Pause();
            StartCoroutine(ZoomCamera());
        }
    }

    IEnumerator ZoomCamera()
    {
        for (float timer = 0; timer < 0.5f; timer += Time.unscaledDeltaTime)
        {
            yield return null;
        }

        Transform player = PlayerAbilities.Instance.transform;
        Transform cam = CameraFollow.Instance.transform;

        defaultPosition = cam.position;

        for (float timer = 0; timer < 2f; timer += Time.unscaledDeltaTime)
        {
            Vector3 newPosition;

            // SmoothStep clamps t to 0..1 and returns the target at 1, so with smoothTime at 1 the
            // camera jumps to the player, offset by 7 on z, every frame.
            newPosition.x = Mathf.SmoothStep(cam.position.x, player.position.x, smoothTime);
            newPosition.y = Mathf.SmoothStep(cam.position.y, player.position.y, smoothTime);
            newPosition.z = Mathf.SmoothStep(cam.position.z, player.position.z + 7, smoothTime);

            cam.position = newPosition;



            yield return null;
        }
        Debug.Log("end");
        for (float timer = 0; timer < 0.1f; timer += Time.unscaledDeltaTime)
        {
            Debug.Log(timer);
            yield return null;
        }
        Debug.Log("end");

        for (float timer = 0; timer < 1f; timer += Time.unscaledDeltaTime)
        {
            Vector3 newPosition;

            // With smoothTime2 at 0.3, SmoothStep gives 0.3²·(3−2·0.3) = 0.216, so each frame
            // covers about a fifth of the remaining gap.
            newPosition.x = Mathf.SmoothStep(cam.position.x, defaultPosition.x, smoothTime2);
            newPosition.y = Mathf.SmoothStep(cam.position.y, defaultPosition.y, smoothTime2);
            newPosition.z = Mathf.SmoothStep(cam.position.z, defaultPosition.z, smoothTime2);
            cam.position = newPosition;
            yield return null;
        }
    }
}
