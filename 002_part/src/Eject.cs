/*
 * Each frame, casts a column of leftward rays from the object's bottom-left corner. The first time
 * a hit lies farther than notEjecting, it starts a coroutine that waits waitBeforeEject seconds
 * and then slides the object howFar units. topOrBottom picks where the ray column starts and how
 * far apart the rays are, and ejectingUpOrDown picks the slide direction. Ray origins and the
 * collision mask come from the inherited RaycastController members, refreshed at the top of
 * Update.
 */
using System.Collections;
using UnityEngine;

public class Eject : RaycastController 
{
    public CollisionInfo collisions;

    [HideInInspector]
    public Vector2 playerInput;
    public float rayLength;
    public float notEjecting;
    public float waitBeforeEject;
    public string ejectingUpOrDown;
    public float howFar;
    public string topOrBottom;
    public float shift;
    public float horrRays; 
    /// <summary>
    /// Cleared when the ejection starts and never set back in this class, so Ejecting runs at most
    /// once per instance.
    /// </summary>
    bool rayCasting = true;

    public void Update()
    {
        UpdateRaycastOrigins();
        collisions.Reset();

        HorizontalCollisions();
    }

    void HorizontalCollisions()
    {
        if (rayCasting)
        {
            switch (topOrBottom)
            {
                case "top":
                    // horrRays is a float compared against the int counter, so 2.5 gives three
                    // rays at i = 0, 1 and 2. With "top" they sit 0, 1.2 and 2.4 units above
                    // bottomLeft.
                    for (int i = 0; i < horrRays; i++)
                    {
                        Vector2 rayOrigin = raycastOrigins.bottomLeft;
                        rayOrigin += Vector2.up * (1.2f * i);
                        RaycastHit2D hit;

                        hit = Physics2D.Raycast(rayOrigin, Vector2.right * -1, rayLength, collisionMask);

                        Debug.DrawRay(rayOrigin, Vector2.right * -1 * rayLength, Color.white);

                        // A miss returns a RaycastHit2D with distance 0, so with notEjecting at
                        // zero or more only a real hit beyond that distance counts. The rayCasting
                        // check stops later rays in the same loop from starting a second
                        // coroutine.
                        if (hit.distance > notEjecting && rayCasting)
                        {
                            StartCoroutine("Ejecting");
                            rayCasting = false;
                        }
                    }
                    break;
                case "bottom":
                    for (int i = 0; i < horrRays; i++)
                    {
                        // Starts one unit below the corner and spaces the rays 0.6 apart, so three
                        // rays sit at -1, -0.4 and 0.2.
                        Vector2 rayOrigin = raycastOrigins.bottomLeft - new Vector2(0, 1);
                        rayOrigin += Vector2.up * (0.6f * i);
                        RaycastHit2D hit;

                        hit = Physics2D.Raycast(rayOrigin, Vector2.right * -1, rayLength, collisionMask);

                        Debug.DrawRay(rayOrigin, Vector2.right * -1 * rayLength, Color.white);

                        if (hit.distance > notEjecting && rayCasting)
                        {
                            StartCoroutine("Ejecting");
                            rayCasting = false;
                        }
                    }
                    break;
                case "shift":
                    for (int i = 0; i < horrRays; i++)
                    {
                        // Starts shift units above the corner, with the same 0.6 spacing as
                        // "bottom".
                        Vector2 rayOrigin = raycastOrigins.bottomLeft + new Vector2(0, shift);
                        rayOrigin += Vector2.up * (0.6f * i);
                        RaycastHit2D hit;

                        hit = Physics2D.Raycast(rayOrigin, Vector2.right * -1, rayLength, collisionMask);

                        Debug.DrawRay(rayOrigin, Vector2.right * -1 * rayLength, Color.white);

                        if (hit.distance > notEjecting && rayCasting)
                        {
                            StartCoroutine("Ejecting");
                            rayCasting = false;
                        }
                    }
                    break;
            }
        }
    }

    public IEnumerator Ejecting()
    {
        yield return new WaitForSeconds(waitBeforeEject);

        // Any other ejectingUpOrDown value ends the coroutine after the wait without moving
        // anything.
        switch (ejectingUpOrDown)
        {
            case "up":
                float timer = 0;
                // timer counts distance, not time. Each frame moves 0.1 units and adds 0.1, so
                // howFar 1 takes about ten frames, and the speed depends on the frame rate.
                while (timer < howFar)
                {
                    transform.Translate(0, 0.1f, 0);
                    yield return null;
                    timer += 0.1f;
                }
                break;
            case "down":
                timer = 0;
                while (timer < howFar)
                {
                    transform.Translate(0, -0.1f, 0);
                    yield return null;
                    timer += 0.1f;
                }
                break;
            case "left":
                timer = 0;
                while (timer < howFar)
                {
                    transform.Translate(-0.1f, 0, 0);
                    yield return null;
                    timer += 0.1f;
                }
                break;
            case "right":
                timer = 0;
                while (timer < howFar)
                {
                    transform.Translate(0.1f, 0, 0);
                    yield return null;
                    timer += 0.1f;
                }
                break;
        }
    }

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;

        public Vector3 velocityOld;
        public int faceDir;

        /// <summary>
        /// Clears only the four side flags; velocityOld and faceDir keep their values.
        /// </summary>
        public void Reset()
        {
            above = below = false;
            left = right = false;
        }
    }
}
