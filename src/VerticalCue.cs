using UnityEngine;

public class VerticalCue : CueBehaviour
{
    /* Extrusion settings for the cue/ control pen.
     * Note that the cue does not actually apply a force, but simply moves into the screen and pushes the bird with it
     */
    void Start()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        birdRigidBody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        // Only the rest point is taken from the scene. extrudedPosition keeps its base value of -2
        // world units on y.
        restPosition = transform.position.y;
    }

    void FixedUpdate()
    {
        switch (currentState) {
            case CueStates.rest:
                alreadyPushed = false;
                break;
            case CueStates.pushing: //Fjerner bugget ved ikke at lade musen overskride dens endepunkt
                if (transform.position.y < extrudedPosition) {
                    // Moves upward by 30 × fixedDeltaTime each step, for example 0.6 units at
                    // 0.02.
                    float yDistance = pushSpeed * Time.fixedDeltaTime;
                    // The last step is clamped so the cue stops exactly at extrudedPosition.
                    if (transform.position.y + yDistance <= extrudedPosition) 
                        rigidBody.MovePosition(transform.position + new Vector3(0, yDistance));
                    else {
                        rigidBody.MovePosition(new Vector2(transform.position.x, extrudedPosition));
                        currentState = CueStates.extruded;
                    }
                }
                // If the cue starts at or above -2, it is snapped to -2 and marked extruded at
                // once.
                if (transform.position.y >= extrudedPosition) {
                    rigidBody.MovePosition(new Vector2(transform.position.x, extrudedPosition));
                    currentState = CueStates.extruded;
                } 
                break;
            case CueStates.returning: //Fjerner bugget ved ikke at lade musen overskride dens hvilepunkt
                alreadyPushed = false;
                if (transform.position.y > restPosition) {
                    // returnSpeed is negative, so this is a downward step, for example -0.4 at
                    // 0.02.
                    float yDistance = returnSpeed * Time.fixedDeltaTime;
                    if (transform.position.y + yDistance >= restPosition)
                        rigidBody.MovePosition(transform.position + new Vector3(0, yDistance));
                    else {
                        rigidBody.MovePosition(new Vector2(transform.position.x, restPosition));
                        currentState = CueStates.rest;
                    }
                }
                break;
            case CueStates.extruded: //knappen hopper direkte tilbage, når den har ramt dens endepunkt
                currentState = CueStates.returning;
                // Only this cue sets alreadyPushed here. The rest and returning states clear it
                // again.
                alreadyPushed = true;
                break;
        }
    }
}
