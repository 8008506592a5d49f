using UnityEngine;
using UnityEngine.SceneManagement;

public class LeftCue : CueBehaviour
{
    /* Extrusion settings for the cue/ control pen.
     * Note that the cue does not actually apply a force, but simply moves into the screen and pushes the bird with it
     */
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        birdRigidBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        forceMagnitude = 350f;
        // The travel is measured from where the cue sits in the scene, so cues can be placed
        // anywhere.
        restPosition = transform.position.x;
        extrudedPosition = restPosition + pushDistance; //den er ikke fast
    }

    void FixedUpdate()
    {
        switch (currentState) {
            case CueStates.rest:
                alreadyPushed = false;
                break;
            case CueStates.pushing: //Fjerner bugget ved ikke at lade musen overskride banens endepunkt
                if (transform.position.x < extrudedPosition) {
                    // Each physics step moves pushSpeed × fixedDeltaTime. For example, 30 × 0.02 =
                    // 0.6 units per step, so a 3-unit push takes 5 steps.
                    float xDistance = pushSpeed * Time.fixedDeltaTime;
                    // The last step is clamped so the cue stops exactly at extrudedPosition and
                    // never overshoots.
                    if (transform.position.x + xDistance <= extrudedPosition)
                        rigidBody.MovePosition(transform.position + new Vector3(xDistance, 0));
                    else {
                        rigidBody.MovePosition(new Vector2(extrudedPosition, transform.position.y));
                        currentState = CueStates.extruded;
                    }
                }
                // This also catches a cue that is already at or past the end, so it cannot stay
                // stuck in pushing.
                if (transform.position.x >= extrudedPosition) {
                    rigidBody.MovePosition(new Vector2(extrudedPosition, transform.position.y));
                    currentState = CueStates.extruded;
                } 
                break;
            case CueStates.returning: //Fjerner bugget ved ikke at lade musen overskride dens hvilepunkt
                alreadyPushed = false;
                if (transform.position.x > restPosition) {
                    // returnSpeed is negative, so this is a leftward step. For example, -20 × 0.02
                    // = -0.4, so a 3-unit return takes about 8 steps.
                    float xDistance = returnSpeed * Time.fixedDeltaTime;
                    if (transform.position.x + xDistance >= restPosition)
                        rigidBody.MovePosition(transform.position + new Vector3(xDistance, 0));
                    else {
                        rigidBody.MovePosition(new Vector2(restPosition, transform.position.y));
                        currentState = CueStates.rest;
                    }
                }
                break;
            // Extruded lasts a single physics step, which makes Push calls in that step do
            // nothing.
            case CueStates.extruded: //knappen hopper direkte tilbage, når den har ramt banens endepunkt
                currentState = CueStates.returning;
                break;
        }
    }
}
