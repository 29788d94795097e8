/*
 * Drives the follow camera for the local player. OnPlayerSpawn must run before any tracking: it
 * builds the FocusArea from the player's collider and stores the normal offset, look-ahead, area
 * height and field of view that the 999 sentinel later restores. Once WaitBeforeChangePlayer
 * switches focus on, Update moves the focus area with the player's bounds each frame and
 * smooth-damps the camera toward the area centre plus the vertical offset, with x following the
 * player plus the look-ahead; CameraUpdate performs the same step on demand. The ChangeAreaSizeCR,
 * ZoomingInOut and OffsetChange coroutines ease those parameters over roughly one second.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow_net : MonoBehaviour {

	public float verticalOffset = -0.2f;
	[HideInInspector]
	public float verticalOffsetNormal;
	public float verticalOffsetUnderwater = 2f;
	public float horizontalSmoothTime = 0.1f;
	[HideInInspector]
	public float horizontalOffsetNormal;
	[HideInInspector]
	float lookAheadDstXNormal;
	public float lookAheadDstX;
	public float lookSmoothTimeX;
	public float verticalSmoothTime;
	[HideInInspector]
	public float focusAreaSizeNormal;
	public Vector2 focusAreaSize;
	public float smoothWhenShrinking;

	public float zoom = 30f;
	public float underwater = 20f;
	[HideInInspector]
	public float zoomNormal;

	/// <summary>
	/// The singleton is registered in OnEnable, so a duplicate camera is destroyed whenever it is
	/// enabled.
	/// </summary>
	private static CameraFollow_net instance = null;

	public float positionZ = -10f;

	Camera cameraa;

	public static CameraFollow_net Instance {
		get { return instance; }
	}

	void OnEnable () {
		if (instance != null && instance != this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
	}

	public FocusArea focusArea;

	float currentLookAheadX;
	float smoothVelocityY;
	float smoothVelocityX;
	bool lookAheadStopped;
	[HideInInspector]
	public PlayerAbilities_net player;

	float VelocityZoom;
	float VelocityVert;
	float VelocityHor;
	float VelocityAreaSize;

	float areaSizeStarValue;

	public void OnPlayerSpawn (PlayerAbilities_net _player) {
		player = _player;
		focusArea = new FocusArea (player.playerCollider.bounds, focusAreaSize);
		cameraa = GetComponent<Camera> ();
		verticalOffsetNormal = verticalOffset;
		lookAheadDstXNormal = lookAheadDstX;
		focusAreaSizeNormal = focusAreaSize.y;
		// zoomNormal stores the camera's field of view at spawn, not the zoom field; it is the
		// value that a 999 zoom restores.
		zoomNormal = cameraa.fieldOfView;
	}

	bool changePlayerFocus = false;

	void Update () {

		// Tracking waits until WaitBeforeChangePlayer sets changePlayerFocus and a player is
		// present.
		if (changePlayerFocus && player) {
			focusArea.Update (player.playerCollider.bounds);

			Vector2 focusPosition = focusArea.centre + Vector2.up * verticalOffset;
			// currentLookAheadX takes lookAheadDstX unchanged every frame, so OffsetChange's
			// easing of lookAheadDstX shows up directly in the camera's x.
			currentLookAheadX = lookAheadDstX;

			focusPosition.y = Mathf.SmoothDamp (transform.position.y, focusPosition.y, ref smoothVelocityY, verticalSmoothTime);
			// x follows the player's own position plus the look-ahead, so only the area's y centre
			// shapes the camera; the area's x appears only in the gizmo.
			focusPosition.x = Mathf.SmoothDamp (transform.position.x, player.transform.position.x + currentLookAheadX, ref smoothVelocityX, horizontalSmoothTime);

			// positionZ keeps the camera at a fixed depth in front of the 2D plane.
			transform.position = (Vector3)focusPosition + Vector3.forward * positionZ;
		}
	}

	public void CameraUpdate () {
		focusArea.Update (player.playerCollider.bounds);

		Vector2 focusPosition = focusArea.centre + Vector2.up * verticalOffset;

		currentLookAheadX = lookAheadDstX;

		focusPosition.y = Mathf.SmoothDamp (transform.position.y, focusPosition.y, ref smoothVelocityY, verticalSmoothTime);
		focusPosition.x = Mathf.SmoothDamp (transform.position.x, player.transform.position.x + currentLookAheadX, ref smoothVelocityX, horizontalSmoothTime);
		transform.position = (Vector3)focusPosition + Vector3.forward * positionZ;
	}

	void OnDrawGizmos () {
		Gizmos.color = new Color (1, 0, 0, 0.5f);
		Gizmos.DrawCube (focusArea.centre, focusAreaSize);
	}

	public IEnumerator ChangeAreaSizeCR (float verticalSize) {
		// A verticalSize of 999 restores the height saved at spawn in a single step. Any other
		// size starts at half the target and eases up to it for one second; for example, a target
		// of 6 starts at 3 and, with a 0.3 s smooth time, ends close to 6.
		if (verticalSize != 999f) {
			areaSizeStarValue = verticalSize/2;
			float timer = 0;
			float newValue = 0;
			while (timer < 1) {
				newValue = Mathf.SmoothDamp (areaSizeStarValue, verticalSize, ref VelocityAreaSize, 0.3f);
				areaSizeStarValue = newValue;
				focusArea.ChangeAreaSize (player.playerCollider.bounds, newValue);
				yield return null;
				timer += Time.deltaTime;
			}
			
		} else {
			focusArea.ChangeAreaSize (player.playerCollider.bounds, verticalSize);
		}
	}
	public IEnumerator ZoomingInOut (float targetZoom) {
		// Eases the field of view toward targetZoom, or toward zoomNormal when given 999, for
		// about one second of frames. VelocityZoom is a field, so a later call carries on from the
		// speed the previous one left.
		if (targetZoom != 999f) {
			float timer = 0;
			float newValue = 0;
			while (timer < 1) {
				newValue = Mathf.SmoothDamp (cameraa.fieldOfView, targetZoom, ref VelocityZoom, 0.3f);
				cameraa.fieldOfView = newValue;
				yield return null;
				timer += Time.deltaTime;
			}
			
		} else {
			float timer = 0;
			float newValue = 0;
			while (timer < 1) {
				newValue = Mathf.SmoothDamp (cameraa.fieldOfView, zoomNormal, ref VelocityZoom, 0.3f);
				cameraa.fieldOfView = newValue;
				yield return null;
				timer += Time.deltaTime;
			}
		}
	}

	public IEnumerator OffsetChange (float newVerticalOffset, float newHorizontalOffset) {
		// 999 in either argument eases that axis back to its normal value, and the checks run in
		// order. For example, (3, 999) reaches the third branch and restores only the look-ahead,
		// leaving vertical unchanged; (2, 5) eases both axes toward 2 and 5; (2, 0) changes only
		// the vertical offset, because a horizontal value is used only when it is positive.
		if (newVerticalOffset == 999f && newHorizontalOffset == 999f) {
			float timer = 0;
			float newValueVert = 0;
			float newValueHor = 0;
			while (timer < 1) {
				newValueVert = Mathf.SmoothDamp (verticalOffset, verticalOffsetNormal, ref VelocityVert, 0.3f);
				newValueHor = Mathf.SmoothDamp (lookAheadDstX, lookAheadDstXNormal, ref VelocityHor, 0.3f);

				verticalOffset = newValueVert;
				lookAheadDstX = newValueHor;

				yield return null;
				timer += Time.deltaTime;
			}
		} else if (newVerticalOffset == 999f) {
			float timer = 0;
			float newValueVert = 0;
			while (timer < 1) {
				newValueVert = Mathf.SmoothDamp (verticalOffset, verticalOffsetNormal, ref VelocityVert, 0.3f);
				verticalOffset = newValueVert;
				yield return null;
				timer += Time.deltaTime;
			}
		} else if (newHorizontalOffset == 999f) {
			float timer = 0;
			float newValueHor = 0;
			while (timer < 1) {
				newValueHor = Mathf.SmoothDamp (lookAheadDstX, lookAheadDstXNormal, ref VelocityHor, 0.3f);
				lookAheadDstX = newValueHor;
				yield return null;
				timer += Time.deltaTime;
			}
		} else if (newHorizontalOffset > 0) {
			float timer = 0;
			float newValueVert = 0;
			float newValueHor = 0;
			while (timer < 1) {
				newValueVert = Mathf.SmoothDamp (verticalOffset, newVerticalOffset, ref VelocityVert, 0.3f);
				newValueHor = Mathf.SmoothDamp (lookAheadDstX, newHorizontalOffset, ref VelocityHor, 0.3f);

				verticalOffset = newValueVert;
				lookAheadDstX = newValueHor;

				yield return null;
				timer += Time.deltaTime;
			}
		} else {
			float timer = 0;
			float newValueVert = 0;
			while (timer < 1) {
				newValueVert = Mathf.SmoothDamp (verticalOffset, newVerticalOffset, ref VelocityVert, 0.3f);
				verticalOffset = newValueVert;
				yield return null;
				timer += Time.deltaTime;
			}
		}
	}

	bool coroutineRunning = false;

	/// <summary>
	/// Waits one second, then targets the most recently registered player and turns on Update's
	/// tracking.
	/// </summary>
	public IEnumerator WaitBeforeChangePlayer () {
		yield return new WaitForSeconds (1f);
		player = PlayerManager_net.lastPlayer;
		Debug.Log (player);
		changePlayerFocus = true;
	}

	/// <summary>
	/// A box that trails the target's bounds. Each update pins its right edge to the bounds' right
	/// edge, and it moves vertically only when the bounds leave its top or bottom.
	/// </summary>
	public struct FocusArea
	{
		public Vector2 centre;
		public Vector2 velocity;
		float left, right;
		float top, bottom;
		float topOld, bottomOld;

		public FocusArea (Bounds targetBounds, Vector2 size)
		{
			// Starts centred on the bounds horizontally, resting on the bounds' bottom with height
			// size.y. The starting top and bottom are kept for the 999 restore.
			left = targetBounds.center.x - size.x / 2;
			right = targetBounds.center.x + size.x / 2;
			bottom = targetBounds.min.y;
			top = targetBounds.min.y + size.y;
			bottomOld = bottom;
			topOld = top;

			velocity = Vector2.zero;
			centre = new Vector2((left + right) / 2, (top + bottom) / 2);
		}

		public void Update (Bounds targetBounds)
		{
			float shiftX = 0;
			shiftX = targetBounds.max.x - right;
		 	left += shiftX;
			right += shiftX;

			float shiftY = 0;
			// For example, with bottom 0 and top 4, bounds min.y of -1 shift both edges by -1,
			// max.y of 5 shifts them by +1, and bounds inside the box cause no shift.
			if (targetBounds.min.y < bottom) {
				shiftY = targetBounds.min.y - bottom;
			} else if(targetBounds.max.y > top) {
				shiftY = targetBounds.max.y - top;
			}
			top += shiftY;
			bottom += shiftY;

			centre = new Vector2((left + right) / 2, (top + bottom) / 2);
			// velocity holds the last frame's shift rather than a smoothed speed.
			velocity = new Vector2 (shiftX, shiftY);
		}

		public void ChangeAreaSize (Bounds targetBounds, float verticalSize) {

			// A size moves only the top edge, measured from the target's current bottom, while the
			// box's bottom stays put. 999 restores the top and bottom saved by the constructor,
			// which Update never changes.
			if (verticalSize != 999f) {
				top = targetBounds.min.y + verticalSize;
				centre = new Vector2((left + right) / 2, (top + bottom) / 2);
			} else {
				top = topOld;
				bottom = bottomOld;
				centre = new Vector2((left + right) / 2, (top + bottom) / 2);
			}

		}
	}
}
