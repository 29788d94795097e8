/*
 * Lets the Player-tagged object fire test abilities with number keys 1 to 6, show an aim line with
 * R, and aim at the mouse each frame. Start creates the aim line as a hidden child of the player.
 * Update reads the keys and recomputes aimAngle and direction, and the ability methods spawn
 * prefabs at offsets from the player and give them impulses. Projectile aims with direction,
 * ThrowBomb with the clamped aimAngle. Objects without the Player tag get no aim line and skip all
 * input.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerFakeAbilities : MonoBehaviour
{
    public GameObject projectile;
    public GameObject fastProjectile;
    public GameObject homingProjectile;
    public GameObject bomb;
    public GameObject rangeBomb;
    public GameObject trap;
    public GameObject aimLinePrefab;
    private GameObject aimLine;

    private Camera mainCamera;
    private float aimAngle;
    [HideInInspector]
    public Vector2 direction;

    private void Start()
    {
        mainCamera = Camera.main;

        if (gameObject.CompareTag("Player"))
        {
            // The aim line sits 0.3 above the player's pivot and is parented so it follows the
            // player.
            aimLine = Instantiate(aimLinePrefab, new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z), Quaternion.identity);
            aimLine.transform.parent = transform;
            TurnOnandOffAimLine(false);
        }
    }

    private void Update()
    {
        // Firing with keys 1, 2, 3 or 5 hides the aim line; placing a bomb or trap with 4 or 6
        // leaves it as it is.
        if (Input.GetKeyDown(KeyCode.Alpha1) && gameObject.CompareTag("Player"))
        {
            Projectile(false);
            TurnOnandOffAimLine(false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) && gameObject.CompareTag("Player"))
        {
            FastProjectile();
            TurnOnandOffAimLine(false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3) && gameObject.CompareTag("Player"))
        {
            HomingProjectile();
            TurnOnandOffAimLine(false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4) && gameObject.CompareTag("Player"))
        {
            SetBomb();
        }
        if (Input.GetKeyDown(KeyCode.Alpha5) && gameObject.CompareTag("Player"))
        {
            ThrowBomb(false);
            TurnOnandOffAimLine(false);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6) && gameObject.CompareTag("Player"))
        {
            SetTrap();
        }
        if (Input.GetKeyDown(KeyCode.R) && gameObject.CompareTag("Player"))
        {
            TurnOnandOffAimLine(true);
        }

        if (gameObject.CompareTag("Player"))
        {
            SetAimAngle();
        }
    }

    #region OnPress Functions

    private void TurnOnandOffAimLine(bool active)
    {
        aimLine.SetActive(active);
    }

    public void Projectile(bool defaultAngle)
    {
        GameObject shot = Instantiate(projectile, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);
        if (!defaultAngle)
        {
            // direction has length 1, so the impulse has magnitude 40: aiming at 30 degrees gives
            // about (34.6, 20).
            shot.GetComponent<Rigidbody2D>().AddForce(direction * 40, ForceMode2D.Impulse);
        }
        else
        {
            // With defaultAngle the shot ignores the mouse and gets the fixed impulse (25, 20), up
            // and to the right.
            shot.GetComponent<Rigidbody2D>().AddForce(new Vector2(25, 20), ForceMode2D.Impulse);
        }
        shot.GetComponent<Projectile>().throwingPlayer = transform;
    }


    public void FastProjectile()
    {
        GameObject shot = Instantiate(fastProjectile, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);
        shot.GetComponent<Rigidbody2D>().AddForce(new Vector2(10, 10), ForceMode2D.Impulse);
        FastProjectile fast = shot.GetComponent<FastProjectile>();
        // Fast and homing shots get this component as thrower, while the projectile, thrown bomb
        // and trap get the Transform.
        fast.throwingPlayer = this;
    }

    public void HomingProjectile()
    {
        GameObject shot = Instantiate(homingProjectile, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);
        shot.GetComponent<Rigidbody2D>().AddForce(new Vector2(10, 10), ForceMode2D.Impulse);
        HomingProjectile homing = shot.GetComponent<HomingProjectile>();
        homing.throwingPlayer = this;
    }

    public void SetBomb()
    {
        // The bomb appears a little left of and below the player and is kicked upward with an
        // impulse of 50.
        GameObject placedBomb = Instantiate(bomb, new Vector3(transform.position.x - 0.2f, transform.position.y - 0.5f, transform.position.z), Quaternion.identity);
        placedBomb.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 50), ForceMode2D.Impulse);
    }

    public void ThrowBomb(bool defaultAngle)
    {
        GameObject thrownBomb = Instantiate(rangeBomb, new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), Quaternion.identity);

        if (!defaultAngle)
        {
            // The throw vector is rebuilt from the clamped angle, so unlike Projectile the bomb
            // stays within 70 degrees of straight right, matching the aim line.
            Vector3 throwDirection = Quaternion.AngleAxis(aimAngle, Vector3.forward) * Vector3.right;
            thrownBomb.GetComponent<Rigidbody2D>().AddForce(throwDirection * 40, ForceMode2D.Impulse);
        }
        else
        {
            thrownBomb.GetComponent<Rigidbody2D>().AddForce(new Vector2(25, 20), ForceMode2D.Impulse);
        }
        thrownBomb.GetComponent<RangeBomb>().throwingPlayer = transform;
    }

    public void SetTrap()
    {
        GameObject placedTrap = Instantiate(trap, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
        placedTrap.GetComponent<Trap>().throwingPlayer = transform;
    }

    #endregion

    #region Aimline Funcions

    private void SetAimAngle()
    {
        Vector2 mousePos = Input.mousePosition;
        // Both points are in screen pixels, so their difference is the mouse offset from the
        // player on screen.
        Vector2 playerPos = mainCamera.WorldToScreenPoint(transform.position);
        mousePos.x = mousePos.x - playerPos.x;
        mousePos.y = mousePos.y - playerPos.y;
        // Atan2 gives an angle from -180 to 180 degrees measured from the right; an offset of
        // (-100, 100) gives 135.
        aimAngle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
        direction = Quaternion.AngleAxis(aimAngle, Vector3.forward) * Vector3.right;

        // The clamp to 70 and -70 comes after direction is set, so with the 135 example direction
        // still points up-left while aimAngle and the aim line stop at 70.
        if (aimAngle >= 70)
        {
            aimAngle = 70;
        }
        if (aimAngle <= -70)
        {
            aimAngle = -70;
        }

        aimLine.transform.rotation = Quaternion.Euler(0, 0, aimAngle);
    }

    #endregion
}
