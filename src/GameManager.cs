/*
 * Maps each Cue-tagged collider to its cue at start, then pushes whichever cue lies under the held
 * left mouse button, both per frame and per physics step. It also restarts the level on R, keeps
 * the static level order and index that other scripts share, and stores held arrow/WASD directions
 * as static vectors. It moves to the next level once a body settles in its trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Filled once in Start, so only cues present when the scene starts can be found here.
    /// </summary>
    private Dictionary<Collider2D,CueBehaviour> cuesByCollider = new Dictionary<Collider2D, CueBehaviour>();

    //Sæt filnavnene for alle scenerne med i nedenstående array i den rigtige rækkefølge
    public static int[] levelArray = new int[] {1, 2, 3, 4, 5, 6, 7, 8};
    public static int currentLevelIndex = 0; //husk at the FIRST level skal have indeks 0
    public static Vector2 verticalNormalMod, horizontalNormalMod;

    void Start()
    {
        GameObject[] cueObjects = GameObject.FindGameObjectsWithTag("Cue");
        for (int i = 0; i < cueObjects.Length; i++) {
            GameObject cueObj = cueObjects[i];
            cuesByCollider.Add(cueObj.GetComponent<Collider2D>(), cueObj.GetComponent<CueBehaviour>()); 
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
            SceneManager.LoadScene(levelArray[currentLevelIndex]);
        if (Input.GetMouseButton(0)) { 
            // Converts the cursor to world space and takes one collider there; only a Cue-tagged
            // hit is pushed.
            Collider2D cueColliderHit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (cueColliderHit != null) {
                if (cueColliderHit.CompareTag("Cue"))
                    cuesByCollider[cueColliderHit].Push();
            }
        }

        // The key checked first wins when both keys of a pair are held, so A and D together give
        // Vector2.left.
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
            verticalNormalMod = Vector2.left;
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
            verticalNormalMod = Vector2.right;
        else
            verticalNormalMod = Vector2.zero;

        if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
            horizontalNormalMod = Vector2.down;
        else if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
            horizontalNormalMod = Vector2.up;
        else
            horizontalNormalMod = Vector2.zero;
    }

    void FixedUpdate()
    {
        if (Input.GetMouseButton(0)) { 
            Collider2D cueColliderHit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (cueColliderHit != null) {
                if (cueColliderHit.CompareTag("Cue"))
                    cuesByCollider[cueColliderHit].Push();
            }

        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // Runs while a body stays in this trigger; once its speed is at or below 0.1, the level
        // counts as finished.
        if (col.attachedRigidbody.velocity.magnitude <= 0.1f) {
            if (currentLevelIndex + 1 >= levelArray.Length)
                Application.Quit();
            else
                currentLevelIndex++;
            SceneManager.LoadScene(levelArray[currentLevelIndex]);
        }
    }
}
