/*
 * Moves the camera after the tagged player: a FocusArea box tracks the player's collider, and
 * CameraUpdate, which runs only when another component calls it, smooth-damps the camera's Y
 * toward the box centre plus verticalOffset (or toward a frozen Y) and its X toward the player
 * plus lookAheadDstX. Coroutines ease the offsets, field of view, frozen Y and box height over
 * about one second, and passing 999 to them means go back to what Start recorded. ZoomingInOut,
 * ChangeAreaSizeCR and ChangeToFreezePosition share the one VelocityZoom smoothing state, and
 * MoveCameraToPosition reuses CameraUpdate's smoothing velocities while follow is off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private static CameraFollow instance = null;
    public static CameraFollow Instance { get { return instance; } }

    [HideInInspector]
    public PlayerAbilities target;
    public float verticalOffset = -0.2f;
    public float verticalOffsetUnderwater = 2f;
    [HideInInspector]
    public float verticalOffsetNormal;
    [HideInInspector]
    public float horizontalOffsetNormal;
    public float verticalSmoothTime = 1f;
    public float horizontalSmoothTime = 0.2f;
    public float zoom = 30f;
    [HideInInspector]
    private float lookAheadDstXNormal;
    public float lookAheadDstX;
    [HideInInspector]
    public float focusAreaSizeNormal;
    public Vector2 focusAreaSize;
    Camera cameraa;

    public FocusArea focusArea;
    public float underwater = 20f;

    float currentLookAheadX;
    /// <summary>
    /// SmoothDamp velocity state carried between frames; MoveCameraToPosition writes the same
    /// fields, so following picks up from the camera's current motion.
    /// </summary>
    float smoothVelocityY;
    float smoothVelocityX;
    bool lookAheadStopped;
    [HideInInspector]
    public GameObject player;

    [HideInInspector]
    public float zoomNormal;
    float VelocityZoom;
    float VelocityVert;
    float VelocityHor;
    float VelocityAreaSize;

    float areaSizeStarValue;

    public Transform startPosition;

    public bool follow;

    [HideInInspector]
    public bool freezePositionY;
    [HideInInspector]
    public float cameraFreezedPositionY;

    private void Awake()
    {
        // A second CameraFollow destroys its whole GameObject, not only this component, and
        // returns before it can replace the existing instance.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    void Start()
    {
        // The frozen height starts at the camera's scene Y, so with freezePositionY on the camera
        // holds that height until ChangeToFreezePosition moves it.
        if (freezePositionY)
        {
            cameraFreezedPositionY = this.transform.position.y;
        }

        // Needs an object tagged Player with a PlayerAbilities component; if the tag search finds
        // nothing, the next line throws.
        player = GameObject.FindGameObjectWithTag("Player");
        target = player.GetComponent<PlayerAbilities>();
        focusArea = new FocusArea(target.playerCollider.bounds, focusAreaSize);
        cameraa = Camera.main;
        // These captures run before any coroutine can change the values, so the 999 reverts
        // restore the inspector settings and the starting field of view.
        verticalOffsetNormal = verticalOffset;
        lookAheadDstXNormal = lookAheadDstX;
        focusAreaSizeNormal = focusAreaSize.y;
        zoomNormal = cameraa.fieldOfView;
        // Resuming from a checkpoint puts the camera on the player; a fresh start uses
        // startPosition instead.
        if (GameControler.Instance.startFromCheckpoint > 0)
        {
            transform.localPosition = player.transform.position;
        }
        else
        {
            transform.position = startPosition.position;
        }
    }

    public void CameraUpdate()
    {
        // Clearing player, as CameraStopFollow does, or clearing follow stops all movement here.
        if (player && follow)
        {
            focusArea.Update(target.playerCollider.bounds);

            // Only the Y of this focus point is used; X below follows the player's transform
            // directly.
            Vector2 focusPosition = focusArea.centre + Vector2.up * verticalOffset;

            currentLookAheadX = lookAheadDstX;

            if (!freezePositionY)
            {
                focusPosition.y = Mathf.SmoothDamp(transform.position.y, focusPosition.y, ref smoothVelocityY, verticalSmoothTime);
            }
            else
            {
                focusPosition.y = Mathf.SmoothDamp(transform.position.y, cameraFreezedPositionY, ref smoothVelocityY, verticalSmoothTime);
            }
            // The player's X plus the look-ahead is the target, so the focus area's horizontal
            // edges do not affect the camera.
            focusPosition.x = Mathf.SmoothDamp(transform.position.x, player.transform.position.x + currentLookAheadX, ref smoothVelocityX, horizontalSmoothTime);

            // Casting the Vector2 sets Z to 0 on the local position.
            transform.localPosition = (Vector3)focusPosition;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(1, 0, 0, .5f);
        // Draws the inspector size at the live centre, so a height changed by ChangeAreaSizeCR is
        // not shown.
        Gizmos.DrawCube(focusArea.centre, focusAreaSize);
    }

    public IEnumerator ChangeAreaSizeCR(float verticalSize)//change the area or camera division ratio
    {
        // Example: 6 starts the height at 3 and eases it toward 6 for about one second, moving the
        // top edge up from the player's bottom each frame; 999 instead restores the area's
        // original top and bottom at once.
        if (verticalSize != 999)
        {
            areaSizeStarValue = verticalSize / 2;
            float timer = 0;

            while (timer < 1)
            {
                float newValue = Mathf.SmoothDamp(areaSizeStarValue, verticalSize, ref VelocityZoom, 0.3f);
                areaSizeStarValue = newValue;
                focusArea.ChangeAreaSize(target.playerCollider.bounds, newValue);
                yield return null;
                // Time is added after each frame, so the loop ends after about one second even if
                // the value has not fully settled.
                timer += Time.deltaTime;
            }
        }
        else
        {
            focusArea.ChangeAreaSize(target.playerCollider.bounds, verticalSize);
        }

    }

    public IEnumerator ZoomingInOut(float targetZoom)
    {
        // 999 eases the field of view back to zoomNormal from Start instead of to a target.
        if (targetZoom != 999)
        {
            float timer = 0;

            while (timer < 1)
            {
                float newValue = Mathf.SmoothDamp(cameraa.fieldOfView, targetZoom, ref VelocityZoom, 0.3f);

                cameraa.fieldOfView = newValue;
                yield return null;
                timer += Time.deltaTime;
            }
        }
        else
        {
            float timer = 0;

            while (timer < 1)
            {
                float newValue = Mathf.SmoothDamp(cameraa.fieldOfView, zoomNormal, ref VelocityZoom, 0.3f);

                cameraa.fieldOfView = newValue;
                yield return null;
                timer += Time.deltaTime;
            }
        }
    }

    public IEnumerator ChangeToFreezePosition(float targetPosY)
    {
        {
            float timer = 0;

            while (timer < 1)
            {
                // Only changes the stored height; it moves the camera only while freezePositionY
                // is on.
                float newValue = Mathf.SmoothDamp(cameraFreezedPositionY, targetPosY, ref VelocityZoom, 0.3f);

                cameraFreezedPositionY = newValue;
                yield return null;
                timer += Time.deltaTime;
            }
        }

    }

    public IEnumerator OffsetChange(float newVerticalOffset, float newHorizontalOffset)//offset change
    {
        // 999 in an argument reverts that axis to its Start value; in the two single-axis revert
        // branches the other argument is not applied.
        if (newVerticalOffset == 999 && newHorizontalOffset == 999)
        {
            float timer = 0;

            while (timer < 1)
            {
                float newValueVert = Mathf.SmoothDamp(verticalOffset, verticalOffsetNormal, ref VelocityVert, 0.3f);
                float newValueHor = Mathf.SmoothDamp(lookAheadDstX, lookAheadDstXNormal, ref VelocityHor, 0.3f);
                verticalOffset = newValueVert;
                lookAheadDstX = newValueHor;
                yield return null;
                timer += Time.deltaTime;
            }
        }
        else if (newVerticalOffset == 999)
        {
            float timer = 0;

            while (timer < 1)
            {
                float newValueVert = Mathf.SmoothDamp(verticalOffset, verticalOffsetNormal, ref VelocityVert, 0.3f);
                verticalOffset = newValueVert;
                yield return null;
                timer += Time.deltaTime;
            }
        }
        else if (newHorizontalOffset == 999)
        {
            float timer = 0;

            while (timer < 1)
            {
                float newValueHor = Mathf.SmoothDamp(lookAheadDstX, lookAheadDstXNormal, ref VelocityHor, 0.3f);
                lookAheadDstX = newValueHor;
                yield return null;
                timer += Time.deltaTime;
            }
        }
        else if (newHorizontalOffset > 0)
        {
            float timer = 0;

            while (timer < 1)
            {
                float newValueVert = Mathf.SmoothDamp(verticalOffset, newVerticalOffset, ref VelocityVert, 0.3f);
                float newValueHor = Mathf.SmoothDamp(lookAheadDstX, newHorizontalOffset, ref VelocityHor, 0.3f);
                verticalOffset = newValueVert;
                lookAheadDstX = newValueHor;
                yield return null;
                timer += Time.deltaTime;
            }
        }
        else
        {
            // Reached when the horizontal value is zero or below: only the vertical offset eases,
            // so OffsetChange(1, 0) moves verticalOffset to 1 and keeps lookAheadDstX.
            float timer = 0;

            while (timer < 1)
            {
                float newValueVert = Mathf.SmoothDamp(verticalOffset, newVerticalOffset, ref VelocityVert, 0.3f);
                verticalOffset = newValueVert;
                yield return null;
                timer += Time.deltaTime;
            }
        }
    }

    IEnumerator WaitBeforeFollow()
    {
        // Turns following off for two seconds, then back on.
        follow = false;
        yield return new WaitForSeconds(2f);
        follow = true;
    }

    public IEnumerator MoveCameraToPosition(Transform cameraPosition)
    {
        // Following stays off after the two seconds; FollowPlayer or CameraStopFollow must turn it
        // back on.
        follow = false;
        float i = 0;
        while (i < 2)
        {
            Vector2 newPosition;
            newPosition.y = Mathf.SmoothDamp(transform.position.y, cameraPosition.position.y, ref smoothVelocityY, verticalSmoothTime);
            // X also uses verticalSmoothTime, so both axes settle at the same rate here.
            newPosition.x = Mathf.SmoothDamp(transform.position.x, cameraPosition.position.x, ref smoothVelocityX, verticalSmoothTime);
            transform.localPosition = (Vector3)newPosition;
            yield return null;
            i += Time.deltaTime;
        }
    }

    public void FollowPlayer()
    {
        follow = true;
    }

    /// <summary>
    /// Box that follows the player's collider: horizontally its right edge is pinned to the
    /// collider's right edge, vertically it moves only when the collider leaves it.
    /// </summary>
    public struct FocusArea
    {
        public Vector2 centre;
        public Vector2 velocity;
        float left, right;
        float top, bottom;
        float topOld, bottomOld;

        public FocusArea(Bounds targetBounds, Vector2 size)
        {
            // Starts centred on the collider in X, with its bottom on the collider's bottom and a
            // height of size.y.
            left = targetBounds.center.x - size.x / 2;
            right = targetBounds.center.x + size.x / 2;
            bottom = targetBounds.min.y;
            top = targetBounds.min.y + size.y;
            // The saved edges are set only here, so ChangeAreaSize with 999 restores the vertical
            // position from construction, not the latest one.
            bottomOld = bottom;
            topOld = top;

            velocity = Vector2.zero;
            centre = new Vector2((left + right) / 2, (top + bottom) / 2);
        }

        public void Update(Bounds targetBounds)
        {
            float shiftX = 0;
            // X shifts on every call to put right on the collider's right edge, so there is no
            // horizontal dead zone.
            shiftX = targetBounds.max.x - right;

            left += shiftX;
            right += shiftX;

            float shiftY = 0;
            // Example: with bottom 0 and top 5, a collider spanning -1 to 1 shifts the box by -1
            // to bottom -1, top 4; one spanning 1 to 3 causes no shift.
            if (targetBounds.min.y < bottom)//player falling
            {
                shiftY = targetBounds.min.y - bottom;
            }
            else if (targetBounds.max.y > top)//player jumping
            {
                shiftY = targetBounds.max.y - top;
            }
            top += shiftY;
            bottom += shiftY;

            centre = new Vector2((left + right) / 2, (top + bottom) / 2);
            // Holds this call's shift in world units, not a per-second rate.
            velocity = new Vector2(shiftX, shiftY);
        }

        public void ChangeAreaSize(Bounds targetBounds, float verticalSize)
        {
            if (verticalSize != 999)
            {
                // Only the top moves; the bottom stays where Update last left it.
                top = targetBounds.min.y + verticalSize;
                centre = new Vector2((left + right) / 2, (top + bottom) / 2);
            }
            else
            {
                top = topOld;
                bottom = bottomOld;
                centre = new Vector2((left + right) / 2, (top + bottom) / 2);
            }
        }
    }
}
