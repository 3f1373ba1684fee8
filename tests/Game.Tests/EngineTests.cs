/*
 * Runs the timing and typing components on PlayerLoop.Run with scaled time. MonoBehaviourWait
 * should fire only after its scaled seconds, and TypeWriterClassic should reveal text over frames
 * and signal its end once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The project's own timing and text code running on the player loop.</summary>
public class EngineTests : GameTest
{
    [Fact]
    public void WaitRunsItsActionOnlyAfterItsScaledSecondsHavePassed()
    {
        var waiter = new GameObject("waiter").AddComponent<MonoBehaviourWait>();
        bool done = false;

        waiter.Wait(1f, () => done = true);
        // 0.9 of 1 scaled second has passed, which is not yet enough.
        PlayerLoop.Run(0.9f);
        Assert.False(done);

        // A time scale of 0 freezes the count, so 2 real seconds add nothing.
        Time.timeScale = 0f;
        PlayerLoop.Run(2f);
        Assert.False(done);

        Time.timeScale = 1f;
        // 0.9 plus 0.2 makes 1.1 seconds, past 1.
        PlayerLoop.Run(0.2f);
        Assert.True(done);
    }

    [Fact]
    public void TypeWriterWritesItsTextOutOverFramesThenRaisesWritingFinished()
    {
        var go = new GameObject("speech");
        // Built inactive so writing starts at SetActive(true), after the text and speed are set.
        go.SetActive(false);
        go.AddComponent<Text>().text = "Hello";
        var writer = go.AddComponent<TypeWriterClassic>();
        writer.PlayKeystrokes = false;
        writer.speed = 0.1f;
        int finished = 0;
        writer.OnWritingFinished.AddListener(() => finished++);

        go.SetActive(true);
        // At 0.1 seconds per character, five letters need about 0.5 seconds, so 0.25 shows only
        // part of the text.
        PlayerLoop.Run(0.25f);
        Assert.NotEqual("Hello", go.GetComponent<Text>().text);
        Assert.Equal(0, finished);

        PlayerLoop.Run(1f);
        Assert.Equal("Hello", go.GetComponent<Text>().text);
        // The finished event fires exactly once.
        Assert.Equal(1, finished);

        // A colour block after the start is written whole where it stands.
        go.SetActive(false);
        // The text is changed while the object is inactive; reactivating writes the new text from
        // the start.
        go.GetComponent<Text>().text = "Say <color=#00C400>[End]</color> now";
        go.SetActive(true);
        PlayerLoop.Run(2f);
        Assert.Equal("Say <color=#00C400>[End]</color> now", go.GetComponent<Text>().text);
    }
}
