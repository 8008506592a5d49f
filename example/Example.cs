// The example program does the engine's part: it builds each scene's objects in code, feeds
// keyboard and mouse from standard input, runs the frames and prints the state after each line.
// A line: [frames] [KeyCode names held] [mouse X Y], holding mouse button 0 at (X, Y).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    public static void Register()
    {
        SceneManager.builders[0] = () => new GameObject().AddComponent<Introtimer>();
        foreach (int buildIndex in GameManager.levelArray)
            SceneManager.builders[buildIndex] = Level;
    }

    // The same plain level for every index: one push of the left cue carries the bird into the
    // goal; the right and vertical cues reach neither.
    static void Level()
    {
        GameObject camera = new GameObject();
        camera.AddComponent<Camera>();
        camera.AddComponent<Cartaskipper>();
        Collider2D goal = Thing("Untagged", 0, 0).GetComponent<Collider2D>();
        goal.gameObject.AddComponent<GameManager>();
        goal.isTrigger = true;
        goal.size = new Vector2(2, 2);
        Thing("Player", -4, 0).AddComponent<Rigidbody2D>();
        Cue<LeftCue>(-5, 0);
        Cue<RightCue>(5, 0);
        Cue<VerticalCue>(0, -5);
    }

    static GameObject Thing(string tag, float x, float y)
    {
        GameObject thing = new GameObject { tag = tag };
        thing.transform.position = new Vector3(x, y);
        thing.AddComponent<Collider2D>();
        return thing;
    }

    static void Cue<T>(float x, float y) where T : CueBehaviour, new()
    {
        GameObject cue = Thing("Cue", x, y);
        cue.AddComponent<Rigidbody2D>();
        cue.AddComponent<T>();
    }

    public static void Main()
    {
        Register();
        Application.quitting += () => { Console.WriteLine("quit"); Environment.Exit(0); };
        SceneManager.Build(0);
        string line;
        while ((line = Console.ReadLine()) != null) {
            List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames;
            if (words.Count > 0 && int.TryParse(words[0], out frames))
                words.RemoveAt(0);
            else
                frames = 1;
            int mouse = words.IndexOf("mouse");
            Vector3 point = new Vector3(0, 0);
            if (mouse >= 0) {
                point = new Vector3(float.Parse(words[mouse + 1]), float.Parse(words[mouse + 2]));
                words.RemoveRange(mouse, 3);
            }
            Input.Set(words.Select(Enum.Parse<KeyCode>), mouse >= 0, point);
            for (int i = 0; i < frames; i++)
                SceneManager.RunFrame();
            Console.WriteLine(State());
        }
    }

    static string State()
    {
        string state = $"scene {SceneManager.activeBuildIndex} level {GameManager.currentLevelIndex}"
            + $" vertical {Show(GameManager.verticalNormalMod)} horizontal {Show(GameManager.horizontalNormalMod)}";
        GameObject bird = GameObject.FindGameObjectWithTag("Player");
        if (bird != null)
            state += " bird " + Show(bird.transform.position);
        foreach (GameObject cue in GameObject.FindGameObjectsWithTag("Cue")) {
            CueBehaviour behaviour = cue.GetComponent<CueBehaviour>();
            state += $" {behaviour.GetType().Name} {Show(cue.transform.position)} {behaviour.currentState}";
        }
        return state;
    }

    static string Show(Vector2 v) => $"({Math.Round(v.x, 2)}, {Math.Round(v.y, 2)})";
}
