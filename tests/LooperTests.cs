/*
 * Tests the looper components and the inspector buttons. Mover builds a PositionLooper that moves
 * linearly from the zero default start to (0,0,1) over a one-second cycle and repeats.
 * Inspector.Draw clicks the named button on each target given and returns the drawn text.
 */
using UnityEditor;
using UnityEngine;
using Xunit;

public class LooperTests : SceneTest
{
    static PositionLooper Mover(bool onEnable)
    {
        return Make<PositionLooper>(l => (l.onEnable, l.loop, l.movementCurve, l.positionEnd) = (onEnable, true, Linear, new Vector3(0, 0, 1)));
    }

    [Fact]
    public void PositionLooperPlaysOnEnableAndLoopsItsCycle()
    {
        var looper = Mover(true);
        Run(0.5f);
        Near(new Vector3(0, 0, 0.5f), looper.transform.localPosition);
        Run(0.75f);
        // 1.25 s into a looping one-second cycle is 0.25 of the way along, so z is 0.25.
        Near(new Vector3(0, 0, 0.25f), looper.transform.localPosition);
    }

    [Fact]
    public void EventLooperFiresStartPerCycleAndEndOnceStopEndsTheCurrentCycle()
    {
        int starts = 0, ends = 0;
        // At speed 2 each cycle lasts 0.5 s, so two cycles have started after 0.5 s.
        var looper = Make<EventLooper>(l => (l.loop, l.speed) = (true, 2));
        looper.onStart.AddListener(() => starts++);
        looper.onEnd.AddListener(() => ends++);
        looper.Play();
        Run(0.5f);
        Assert.Equal(2, starts);
        // Stop lets the current cycle finish: end fires once it completes, and no new start
        // follows.
        looper.Stop();
        Run(0.25f);
        Assert.Equal(0, ends);
        Run(1);
        Assert.Equal((2, 1), (starts, ends));
    }

    [Fact]
    public void RotationScaleAndVolumeLoopersDriveTheirValueAlongTheCurve()
    {
        var rotation = Make<RotationLooper>(l => (l.onEnable, l.rotationCurve, l.rotationEnd) = (true, Linear, new Vector3(0, 90, 0)));
        var scale = Make<ScaleLooper>(l => (l.onEnable, l.scaleCurve, l.scaleStart, l.scaleEnd) = (true, Linear, new Vector3(1, 1, 1), new Vector3(3, 3, 3)));
        var volume = Make<VolumeLooper>(l => (l.onEnable, l.volumeCurve, l.volumeEnd, l.modifier, l.audioSource) = (true, Linear, 1, 0.4f, l.gameObject.AddComponent<AudioSource>()));
        Run(0.5f);
        Near(new Vector3(0, 45, 0), rotation.transform.localEulerAngles);
        Near(new Vector3(2, 2, 2), scale.transform.localScale);
        // The volume reaches half of volumeEnd, and that is then scaled by modifier: 0.5 × 0.4 =
        // 0.2.
        Assert.Equal(0.2f, volume.audioSource.volume, 3);
    }

    [Fact]
    public void InspectorButtonsCallTheirParameterlessMethodOnEverySelectedTarget()
    {
        var first = Mover(false);
        var second = Mover(false);
        // Both movers start playing, and the second is checked to show that the button reached
        // every target.
        Inspector.Draw("Play", first, second);
        Run(0.5f);
        Near(new Vector3(0, 0, 0.5f), second.transform.localPosition);
        // Full Stop returns the looper to positionStart, which is still zero, and keeps it there.
        Inspector.Draw("Full Stop", first, second);
        Run(0.5f);
        Near(Vector3.zero, first.transform.localPosition);

        first.transform.localPosition = new Vector3(1, 2, 3);
        Inspector.Draw("Write Start", first);
        Near(new Vector3(1, 2, 3), first.positionStart);

        var popper = Make<MovementPopper2>(p => (p.rvStart, p.rvEnd) = (new Vector3(0, 5, 0), new Vector3(0, 1, 0)));
        // The mirror copies rvEnd into fwStart and rvStart into fwEnd; the drawn text also lists
        // the Copy to End button.
        var drawn = Inspector.Draw("Mirror from Reverse", popper);
        Assert.Contains("[Copy to End]", drawn);
        Near(new Vector3(0, 1, 0), popper.fwStart);
        Near(new Vector3(0, 5, 0), popper.fwEnd);
    }

    [Fact]
    public void InspectorDrawsReadOnlyFieldsNotEditable()
    {
        // A null label draws without clicking anything; time is shown as read-only and fwDelay as
        // an editable value.
        var drawn = Inspector.Draw(null, Make<MovementPopper2>());
        Assert.Contains("time: 0 (read-only)", drawn);
        Assert.Contains("fwDelay: 0", drawn);
    }
}
