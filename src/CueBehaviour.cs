/*
 * Shared state and tuning for cues, which subclasses move in FixedUpdate; Push only switches the
 * state to pushing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CueBehaviour : MonoBehaviour
{
    public enum CueStates {rest, pushing, returning, extruded};

    protected bool alreadyPushed;

    protected Rigidbody2D rigidBody;
    protected Rigidbody2D birdRigidBody;
    public CueStates currentState;

    protected float forceMagnitude = 1000f;
    protected float restPosition = -5f;
    protected float extrudedPosition = -2f;
    protected float pushSpeed = 30f;
    protected float returnSpeed = -20f;
    protected float pushDistance = 3f;

    public void Push()
    {
        // An extruded cue ignores the push, but one that is resting or returning restarts pushing.
        if (currentState == CueStates.extruded)
            return;
        currentState = CueStates.pushing;
    }
}
