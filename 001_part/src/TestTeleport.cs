/*
 * Outside test mode, removes itself and its target at Start. In test mode, the player touching it
 * moves to teleportTo's x and y, keeps its own z, and the trigger is used up.
 */
using UnityEngine;

public class TestTeleport : MonoBehaviour
{

    public GameObject teleportTo;
    // Start is called before the first frame update
    void Start()
    {
        if (!GameControler.Instance.test)
        {
            Destroy(teleportTo);
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            Destroy(gameObject);
            other.transform.position = new Vector3(teleportTo.transform.position.x, teleportTo.transform.position.y, other.transform.position.z);
        }
    }
}
