// Does the engine's part: lays out the scene's objects, then runs a frame of 1/60 s for each line
// of standard input (a blank line, a button's name, or one or two fingers as x,y in pixels).
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// Load must run before the first frame; the loop stops when ReadLine gives null at the end of
// input.
SolarScene.Load();
string line;
while ((line = Console.ReadLine()) != null)
    Console.WriteLine(SolarScene.Frame(line));

public static class SolarScene
{
    public static readonly string[] planets = { "Mercury", "Venus", "Earth", "Mars", "Jupiter", "Saturn", "Uranus", "Neptune" };
    private static readonly float[] scales = { 0.4f, 0.9f, 1, 0.5f, 11, 9, 4, 3.9f };
    public static FollowPlanet follow;
    /// <summary>
    /// Last frame's touches, kept so each finger's deltaPosition can be taken from its position one
    /// line earlier.
    /// </summary>
    private static Touch[] fingers;
    private static int frame;

    public static void Load()
    {
        // Clearing the engine's lists first lets Load run again on a fresh scene, as each test
        // does.
        Player.Clear();
        fingers = new Touch[0];
        frame = 0;
        new GameObject("Sun");
        for (int i = 0; i < planets.Length; i++)
        {
            GameObject planet = new GameObject(planets[i]);
            planet.transform.localPosition = new Vector3(10 * (i + 1), 0, 0);
            planet.transform.localScale = new Vector3(scales[i], scales[i], scales[i]);
            new GameObject("Image").transform.SetParent(planet.transform);
            planet.AddComponent<Planet>();
        }
        GameObject camera = new GameObject("Main Camera");
        follow = camera.AddComponent<FollowPlanet>();
        camera.AddComponent<CameraSwipe>();
        new GameObject("Ads").AddComponent<SimpleAds>();
    }

    public static string Frame(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        bool pressed = words.Length > 0 && !words[0].Contains(',');
        Action press = null;
        if (pressed)
        {
            // DeclaredOnly limits buttons to FollowPlanet's own public instance methods, so an
            // inherited one such as StartCoroutine cannot be pressed.
            MethodInfo button = typeof(FollowPlanet).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (button == null) Console.WriteLine($"There is no button {words[0]}");
            else press = () => button.Invoke(follow, null);
        }
        // A pressed button brings no fingers; otherwise every word is one finger, and a blank line
        // gives none.
        Touch[] down = new Touch[pressed ? 0 : words.Length];
        for (int i = 0; i < down.Length; i++)
        {
            string[] xy = words[i].Split(',');
            // InvariantCulture reads the dot as the decimal point in any locale.
            down[i].position = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            // A finger with no match in the last frame keeps the default Began phase and a zero
            // delta.
            if (i >= fingers.Length) continue;
            down[i].deltaPosition = down[i].position - fingers[i].position;
            // For example, 960,500 then 1060,500 gives a delta of (100, 0) and Moved; the same
            // point twice gives Stationary.
            down[i].phase = down[i].deltaPosition.x == 0 && down[i].deltaPosition.y == 0 ? TouchPhase.Stationary : TouchPhase.Moved;
        }
        fingers = down;
        Player.RunFrame(1 / 60f, down, press);
        // Runs after the frame, while Input.touches still holds this line's fingers.
        DetectTouchMovement.Calculate();
        Transform camera = follow.transform;
        return $"{++frame} camera {camera.position} {camera.rotation} parent {camera.parent?.name ?? "none"}"
            + $" pinch {DetectTouchMovement.pinchDistance:F2} {DetectTouchMovement.pinchDistanceDelta:F2}"
            + $" turn {DetectTouchMovement.turnAngleDelta:F2} rotation {DetectTouchMovement.rotation} newTouch {DetectTouchMovement.newTouch}";
    }
}
