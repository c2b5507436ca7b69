/*
 * The camera and background checks use the built level, while each sample script runs on a bare
 * GameObject from Make with just the components it needs. Input reaches the scripts through
 * Engine's axes, buttons and clicked labels. Results are read back from what the stubs record:
 * drawn GUI text, opened URLs, written files and console output.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The camera's and background's scripts on the example's level, and the sample scripts on the
/// few objects that they need.
/// </summary>
public class SampleTests : LevelTest
{
    /// <summary>
    /// Names the object after T and adds the other component types before T itself.
    /// </summary>
    static T Make<T>(params Type[] others) where T : Component, new()
    {
        var o = new GameObject(typeof(T).Name);
        foreach (var type in others) o.AddComponent(type);
        return o.AddComponent<T>();
    }

    [Fact]
    public void BackgroundScrollsAtItsSpeed()
    {
        Level();
        Engine.Step(0.02f);
        Assert.Equal(0.02f, Engine.Find("Background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex").y, 5);
    }

    [Fact]
    public void FramesPerSecondShowsTheRateOrDisablesItself()
    {
        var fps = Make<FramesPerSecond>(typeof(GUIText));
        var lonely = Make<FramesPerSecond>();
        // 31 frames of 1/60 s show 60.00 on the text, and the object lacking a GUIText disables
        // itself.
        for (int frame = 0; frame < 31; frame++) Engine.Step(1f / 60);
        Assert.Equal("60.00", fps.guiText.text);
        Assert.False(lonely.enabled);
    }

    [Fact]
    public void CameraSettingsAndZoomThatReloadsTheLevel()
    {
        Level();
        var camera = Engine.Find("Camera");
        Assert.Equal(3f, camera.GetComponent<Camera>().orthographicSize);
        camera.SendMessage("StartZooming");
        // StartZooming moves the field of view at once: 60 less 15 × 0.02 is 59.7.
        Assert.Equal(60 - 0.02f * 15, camera.GetComponent<Camera>().fieldOfView, 4);
        // The zoom ends after 4 s with a reload through the LevelBuilder that Level set, which
        // destroys this camera and builds one back at 60.
        Play(3.9f);
        Assert.True(camera);
        Play(0.2f);
        Assert.False(camera);
        Assert.Equal(60f, Engine.Find("Camera").GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void CallbackExamplePlaysAtTheGivenVolumeAndTurnsYellow()
    {
        var callback = Make<CallbackExample>(typeof(AudioSource), typeof(Renderer));
        callback.SendMessage("PlaySound", "0.5");
        Assert.Equal(0.5f, callback.GetComponent<AudioSource>().volume);
        Assert.True(callback.GetComponent<AudioSource>().isPlaying);
        callback.SendMessage("ChangeToYellow");
        Assert.Equal(Color.yellow, callback.renderer.material.color);
        // The volume arrives as a string, so "loud" throws a FormatException, which SendMessage
        // here passes on to the caller.
        Assert.Throws<FormatException>(() => callback.SendMessage("PlaySound", "loud"));
    }

    [Fact]
    public void MoveSampleGoesTwoAlongXAndBackForEver()
    {
        var sample = Make<MoveSample>();
        Play(0.1f);
        // x is exactly 0 after 0.1 s; each following second is one leg, mid-way after half a
        // second and at 2, 0, 2 by its end.
        Assert.Equal(0f, sample.transform.position.x);
        foreach (var x in new[] { 2f, 0f, 2f })
        {
            Play(0.5f);
            Assert.InRange(sample.transform.position.x, 0.1f, 1.9f);
            Play(0.5f);
            Assert.Equal(x, sample.transform.position.x, 2);
        }
    }

    [Fact]
    public void MoveTestFollowerComesUpBehindTheTarget()
    {
        // Camera.main looks for the camera tagged MainCamera, so one is made first; after 2 s that
        // camera must sit 129 behind the target in z.
        Make<Camera>().tag = "MainCamera";
        Make<MoveTest>();
        Play(2f);
        var target = Engine.Find("target").transform.position;
        var follower = Engine.Find("follower").transform.position;
        Assert.Equal(20f, target.x, 3);
        Assert.InRange(follower.x, target.x - 1.5f, target.x);
        Assert.Equal(target.z - 129, Camera.main.transform.position.z);
    }

    [Fact]
    public void MultiplatformAnchorsToTheCameraAndKeepsSlots()
    {
        var cam = Make<Camera>();
        cam.transform.position = new Vector3(1, 2, 3);
        var anchored = new GameObject("Anchored").AddComponent<Multiplatform>();
        anchored.cam = cam;
        var free = Make<Multiplatform>();
        free.transform.position = new Vector3(7, 7, 7);
        Engine.Step(0.02f);
        // Only the anchored object follows its camera's ViewportToWorldPoint(50, 50, 10); the free
        // one keeps x 7.
        Assert.Equal(cam.ViewportToWorldPoint(new Vector3(50, 50, 10)).ToString(), anchored.transform.position.ToString());
        Assert.Equal(7f, free.transform.position.x);

        free.resolutions = new[] { new SetPosition(), new SetPosition { aspectRatio = SetPosition.AspectRatios.Aspect16by9 }, new SetPosition() };
        free.GetPosition(0);
        free.transform.localPosition = new Vector3(1, 1, 1);
        free.GetPosition(2);
        // Slot 0 captured x 7 before the local position was moved, so SetCurPosition(0) puts 7
        // back.
        free.SetCurPosition(0);
        Assert.Equal(7f, free.transform.localPosition.x);
        Assert.Equal(1f, free.GetPos(Multiplatform.AspectRatios.Aspect3by2).x);
        Assert.Equal(0f, free.GetPos(Multiplatform.AspectRatios.Aspect5by3).x);
    }

    [Fact]
    public void SampleInfoDrawsItsLinkAndOpensItWhenClicked()
    {
        Make<SampleInfo>();
        Engine.Step(0.02f);
        // The GUI draws three items; the link opens only after its text is put in Clicked, since
        // Button removes it and answers true once.
        Assert.Equal(3, Engine.Drawn.Count);
        Assert.Empty(Engine.OpenedUrls);
        Engine.Clicked.Add("http://itween.pixelplacement.com");
        Engine.Step(0.02f);
        Assert.Equal(new[] { "http://itween.pixelplacement.com" }, Engine.OpenedUrls);
    }

    [Fact]
    public void ScreenshotIsWrittenWhenJumpIsPressed()
    {
        // The screenshot lands in the current directory, so the test works in a temporary one and
        // restores and deletes it in finally.
        string folder = Directory.CreateTempSubdirectory().FullName, previous = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            Make<TakeScreenshot>();
            Engine.Step(0.02f);
            Assert.Empty(Directory.GetFiles(folder));
            // Jump reads as pressed this frame because Engine.heldBefore does not list it yet.
            Engine.Buttons.Add("Jump");
            Engine.Step(0.02f);
            var png = File.ReadAllBytes(Assert.Single(Directory.GetFiles(folder, "Screenshot*.png")));
            // Bytes 16 to 23 are IHDR's big-endian width and height: 2048 and 1536.
            Assert.Equal(new byte[] { 0, 0, 8, 0, 0, 0, 6, 0 }, png[16..24]);
        }
        finally
        {
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void StartPlaysTapsAndExplainsOtherLines()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("1 0 1\nCamera StartZooming\nhello\n"));
        Program.Main();
        // Standard output is put back with AutoFlush so that later console writes do not go to the
        // captured writer.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        var lines = output.ToString().Split('\n');
        Assert.Contains("Zooming", lines);
        Assert.Single(Array.FindAll(lines, l => l.StartsWith("Lines:")));
        Assert.Equal(3, Array.FindAll(lines, l => l.StartsWith("0 of 20m") || l.StartsWith("1 of 20m")).Length);
    }
}
