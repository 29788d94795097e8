/*
 * Explosion trigger that pushes the real player, or any of three fake players, away from the
 * bomb's centre. Force and lift height depend on the target's offset from the bomb. DestroyThis
 * and TurnOffCollider are public hooks that remove the bomb or disable its circle collider.
 */
using UnityEngine;

public class BombExplosion: MonoBehaviour {

    private float pushForceX;
    private float pushForceY;
    public float defaultPushForceX = 25f;
    public float defaultPushForceY = 25f;

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.CompareTag("Fake_Player_1") || other.CompareTag("Fake_Player_2")
            || other.CompareTag("Fake_Player_3") || other.CompareTag("Player")) {
            PushPlayer(other.gameObject);
        }
    }

    private void PushPlayer(GameObject target) {
        
        Debug.Log("-------- " + target.name + " ----------");
        // Offsets are positive when the target is right of or above the bomb.
        float bombPositionX = target.transform.position.x - transform.position.x;
        float bombPositionY = target.transform.position.y - transform.position.y;
        float height = 2.3f;

        // Reset on every hit, because these fields are shared by all targets caught in one
        // explosion.
        pushForceX = defaultPushForceX;
        pushForceY = defaultPushForceY;

        Debug.Log("bombPositionX: " + bombPositionX + ", bombPositionY: " + bombPositionY);
        Debug.Log("pushForceX: " + pushForceX);
        Debug.Log("pushForceY: " + pushForceY);

        if(bombPositionX < 0) {
            // Left side is pushed harder, e.g. the default 25 becomes -37.5.
            pushForceX = -pushForceX * 1.5f;
            //Dead zone if player is close to the bomb and push him straight up
            if(bombPositionY > 1f && bombPositionX > -1f) {
                pushForceX = 0;
                height = 1f;
            }
            // Far left (more than 4 units) halves both forces, e.g. -37.5 and 25 become -18.75 and
            // 12.5, with height 1.
            if(bombPositionX < -4) {
                pushForceX /= 2;
                pushForceY /= 2;
                height = 1;
            }
        } else if(bombPositionX >= 0) {
            //Dead zone if player is close to the bomb and push him straight up
            if(bombPositionY > 1f && bombPositionX < 1f) {
                pushForceX = 0f;
            }
            // Far right gets no 1.5 boost; x is divided by 1.3 (25 becomes about 19.2) and y is
            // halved, with height 1.
            if(bombPositionX > 4) {
                pushForceX /= 1.3f;
                pushForceY /= 2;
                height = 1;
            }
        }

        // The push coroutine runs on this bomb, so destroying the bomb stops it.
        if (target.CompareTag("Player"))
        {
            StartCoroutine(PlayerAbilities.Instance.BombHurt(pushForceX, pushForceY, height));
        }
        else
        {
            StartCoroutine(target.GetComponent<FakePlayerAbilities>().BombHurt(pushForceX, pushForceY, height));
        }
    }

    public void DestroyThis() {
        Destroy(gameObject);
    }

    public void TurnOffCollider() {
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
