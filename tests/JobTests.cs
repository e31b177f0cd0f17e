/*
 * Checks the scripts through SolarScene.Frame, fed the same lines the example reads from input. It
 * compares transforms, DetectTouchMovement's static fields and the ad stub's recorded state with
 * values worked out by hand. Vectors and quaternions are compared within a tolerance by the Near
 * helpers. A few tests call Player.RunFrame or DetectTouchMovement.Reset directly to reach touches
 * or state the line format cannot set.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using N = System.Numerics;

// The engine's state is static, so all tests stand in one class: they run one after another,
// each on a fresh scene laid out by the example.
public class JobTests
{
    public JobTests() => SolarScene.Load();

    /// <summary>
    /// Read through SolarScene.follow, so it names the current scene's camera even after a test
    /// calls Load again.
    /// </summary>
    private static Transform camera => SolarScene.follow.transform;

    private static Transform Find(string name) => GameObject.Find(name).transform;

    private static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(N.Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");

    /// <summary>
    /// q and -q are the same rotation, hence the absolute dot; 0.9999 allows about 1.6 degrees
    /// between them.
    /// </summary>
    private static void Near(Quaternion expected, Quaternion actual) =>
        Assert.True(MathF.Abs(N.Quaternion.Dot(expected, actual)) > 0.9999f, $"expected {expected}, got {actual}");

    [Fact]
    public void PlanetsOrbitTheSunAndSpin()
    {
        // Read before any frame runs, so this is Earth's laid-out x of 30.
        float radius = Find("Earth").position.x;
        for (int i = 0; i < 60; i++) SolarScene.Frame("");
        // One second at 30 degrees a second about -up; the image spins 2 degrees a frame.
        Near(new Vector3(radius * MathF.Cos(MathF.PI / 6), 0, radius * MathF.Sin(MathF.PI / 6)), Find("Earth").position);
        Near(Quaternion.Euler(0, -120, 0), Find("Earth").Find("Image").localRotation);
    }

    [Fact]
    public void FollowingAPlanetRidesItsOrbit()
    {
        SolarScene.Frame("FollowEarth");
        for (int i = 0; i < 30; i++) SolarScene.Frame("");
        Transform earth = Find("Earth");
        // For Earth, of scale 1, this is -2.5 - 0.05 = -2.55.
        float offset = -2.5f - earth.localScale.x / 20;
        Assert.Same(earth, camera.parent);
        Near(Quaternion.identity, camera.localRotation);
        Near(new Vector3(0, 0, offset), camera.localPosition);
        // The world position scales the local offset by Earth's scale, since the parent's world
        // matrix carries it.
        Near((N.Vector3)earth.position + N.Vector3.Transform(new N.Vector3(0, 0, offset * earth.localScale.x), earth.rotation), camera.position);
    }

    [Fact]
    public void GoToSunLeavesThePlanetForTheOrigin()
    {
        SolarScene.Frame("FollowEarth");
        SolarScene.Frame("GoToSun");
        Assert.Null(camera.parent);
        Near(Vector3.zero, camera.position);
        Near(Quaternion.identity, camera.rotation);
    }

    [Fact]
    public void SwipeTurnsTheCamera()
    {
        SolarScene.Frame("960,500");
        SolarScene.Frame("1060,500");
        // 100 px × 2 × 1/60 s ≈ 3.3 degrees, about -y.
        Near(Quaternion.Euler(0, -100 * 2 / 60f, 0), camera.localRotation);
        // A camera placed turned turns on from there.
        SolarScene.Load();
        camera.localRotation = Quaternion.Euler(10, -30, 0);
        SolarScene.Frame("960,500");
        SolarScene.Frame("1060,500");
        Near(Quaternion.Euler(10, -30 - 100 * 2 / 60f, 0), camera.localRotation);
    }

    [Fact]
    public void OnlyTheFirstFingerMovingTurnsTheCamera()
    {
        // The second finger moves 200 px while the first stays still, and the camera must not
        // turn.
        SolarScene.Frame("960,500 100,100");
        SolarScene.Frame("960,500 300,100");
        Near(Quaternion.identity, camera.localRotation);
        // A Began touch carries a delta but must not turn the camera either.
        Player.RunFrame(1 / 60f, new[] { new Touch { phase = TouchPhase.Began, deltaPosition = new Vector2(100, 0) } });
        Near(Quaternion.identity, camera.localRotation);
    }

    [Fact]
    public void PinchMeasuresTheFingersDistanceAndItsChange()
    {
        SolarScene.Frame("100,100 300,100");
        SolarScene.Frame("100,100 400,100");
        // The fingers go from 200 to 300 px apart.
        Assert.Equal(300, DetectTouchMovement.pinchDistance, 0.01f);
        Assert.Equal(100, DetectTouchMovement.pinchDistanceDelta, 0.01f);
        SolarScene.Frame("100,100 400,100");
        Assert.Equal(0, DetectTouchMovement.pinchDistance);
    }

    [Fact]
    public void TurnWrapsAcrossZero()
    {
        // The line between the fingers goes from 350 to 10 degrees: a turn of 20, times π/2.
        SolarScene.Frame("500,500 598.48,482.64");
        SolarScene.Frame("500,500 598.48,517.36");
        Assert.Equal(20 * MathF.PI / 2, DetectTouchMovement.turnAngleDelta, 0.05f);
    }

    [Fact]
    public void PanCountsFromWhereTheFingerBeganUntilReset()
    {
        // DetectTouchMovement is static and Player.Clear leaves it alone, so rotation carries over
        // from earlier tests and is read first.
        Vector3 before = DetectTouchMovement.rotation;
        DetectTouchMovement.Reset();
        SolarScene.Frame("0,0");
        Assert.False(DetectTouchMovement.newTouch);
        SolarScene.Frame("540,0");
        SolarScene.Frame("540,960");
        // 540 px of a 1080 px width is 90 degrees, 960 px of a 1920 px height 45.
        Near(new Vector3(before.x + 45, before.y - 90, 0), DetectTouchMovement.rotation);
        Assert.True(DetectTouchMovement.newTouch);
        DetectTouchMovement.Reset();
        Assert.False(DetectTouchMovement.newTouch);
    }

    [Fact]
    public void AdIsShownOnceReady()
    {
        SolarScene.Frame("");
        Assert.Equal("YOUR_GAME_ID", Advertisement.gameId);
        Assert.Equal("video", Advertisement.shownPlacement);
    }
}
