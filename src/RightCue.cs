using UnityEngine;
using UnityEngine.SceneManagement;

public class RightCue : CueBehaviour
{
    /* Extrusion settings for the cue/ control pen.
     * Note that the cue does not actually apply a force, but simply moves into the screen and pushes the bird with it
     */
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        birdRigidBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        forceMagnitude = 350f;
        restPosition = transform.position.x;
        // This cue pushes leftward, so the end lies pushDistance units to the left of where it
        // rests.
        extrudedPosition = restPosition - pushDistance;
    }

    void FixedUpdate()
    {
        switch (currentState) {
            case CueStates.rest:
                alreadyPushed = false;
                break;
            case CueStates.pushing: //Fjerner bugget ved ikke at lade musen overskride dens endepunkt
                if (transform.position.x > extrudedPosition) {
                    // The sign is flipped so the step is negative, i.e. leftward. For example, -30
                    // × 0.02 = -0.6 units per step.
                    float xDistance = -pushSpeed * Time.fixedDeltaTime;
                    // The last step is clamped so the cue stops exactly at extrudedPosition.
                    if (transform.position.x + xDistance >= extrudedPosition)
                        rigidBody.MovePosition(transform.position + new Vector3(xDistance, 0));
                    else { 
                        rigidBody.MovePosition(new Vector2(extrudedPosition, transform.position.y));
                        currentState = CueStates.extruded;
                    }
                }
                // This also catches a cue already at or past the end, so it leaves pushing.
                if (transform.position.x <= extrudedPosition) {
                    rigidBody.MovePosition(new Vector2(extrudedPosition, transform.position.y));
                    currentState = CueStates.extruded;
                } 
                break;
            case CueStates.returning: //Fjerner bugget ved ikke at lade musen overskride dens hvilepunkt
                alreadyPushed = false;
                if (transform.position.x < restPosition) {
                    // returnSpeed is negative, so negating it moves the cue rightward back toward
                    // its rest position, 0.4 units per step at 0.02.
                    float xDistance = -returnSpeed * Time.fixedDeltaTime;
                    if (transform.position.x + xDistance <= restPosition)
                        rigidBody.MovePosition(transform.position + new Vector3(xDistance, 0));
                    else {
                        rigidBody.MovePosition(new Vector2(restPosition, transform.position.y));
                        currentState = CueStates.rest;
                    }
                }
                break;
            // Extruded lasts one physics step, and Push is ignored during it.
            case CueStates.extruded: //knappen hopper direkte tilbage, når den har ramt dens endepunkt
                currentState = CueStates.returning;
                break;
        }
    }
}
