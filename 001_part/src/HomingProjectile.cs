using UnityEngine;

/// <summary>
/// The test opponent's homing shot: a fast shot that steers toward the nearest runner that did not
/// throw it.
/// </summary>
public class HomingProjectile : FastProjectile
{
    public float turnForce = 200f;

    protected override void FixedUpdate()
    {
        Transform target = null;
        float nearest = float.MaxValue;
        foreach (string runnerTag in runnerTags)
        {
            foreach (GameObject runner in GameObject.FindGameObjectsWithTag(runnerTag))
            {
                float distance = (runner.transform.position - transform.position).sqrMagnitude;
                if (runner != throwingPlayer.gameObject && distance < nearest)
                {
                    nearest = distance;
                    target = runner.transform;
                }
            }
        }
        if (target)
        {
            Vector2 toTarget = (target.position - transform.position).normalized;
            rbody.velocity += toTarget * turnForce * Time.fixedDeltaTime;
        }
        base.FixedUpdate();
    }
}
