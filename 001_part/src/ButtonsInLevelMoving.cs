/*
 * UI element that glides horizontally toward targetPosition with SmoothDamp while more than posX
 * away, and feeds that distance to the Animator's "Move" parameter. The hover handlers switch
 * LevelController's levelsInteractable off and back on.
 */
using UnityEngine;

public class ButtonsInLevelMoving : MonoBehaviour
{
    private float smoothTime = 1f;
    private float curVel;
    private RectTransform rectTrans;
    public Transform targetPosition;
    private Animator anim;
    public float posX = 40;

    private void Start()
    {
        rectTrans = GetComponent<RectTransform>();
        anim = GetComponent<Animator>();
    }

    public void MouseEnter()
    {
        LevelController.Instance.levelsInteractable = false;
    }

    public void MouseExit()
    {
        LevelController.Instance.levelsInteractable = true;
    }

    private void Update()
    {
        float distanceX = Mathf.Abs(transform.position.x - targetPosition.position.x);

        anim.SetFloat("Move", distanceX);
        // Within posX the element stops, e.g. posX 40 can leave a gap of up to 40 units; curVel
        // keeps the velocity between frames.
        if (distanceX > posX)
        {
            float newX = Mathf.SmoothDamp(transform.position.x, targetPosition.position.x, ref curVel,
                smoothTime);
            rectTrans.position = new Vector3(newX, transform.position.y, transform.position.z);
        }
    }
}
