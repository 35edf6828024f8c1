/*
 * Tests the popper and tween components by stepping frames of 0.25 s and reading the value each
 * one drives. AlphaPopper sets up a linear fade over one second each way: forward runs from the
 * default start of 0 to 1, and reverse runs from 1 down to the default end of 0. The setup
 * callback runs inside Make before activation, so flags such as onEnable and skipFirst are already
 * in place when the object is first enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopperTests : SceneTest
{
    static AlphaPopper2 AlphaPopper(Action<AlphaPopper2> setup)
    {
        return Make<AlphaPopper2>(p =>
        {
            (p.fwScaleCurve, p.fwEnd, p.fwDuration) = (Linear, 1, 1);
            (p.rvScaleCurve, p.rvStart, p.rvDuration) = (Linear, 1, 1);
            setup(p);
        });
    }

    [Fact]
    public void AlphaPopper2PopFadesTheImageAlongTheCurveAfterTheDelay()
    {
        var popper = AlphaPopper(p => (p.image, p.fwDelay) = (p.gameObject.AddComponent<Image>(), 0.5f));
        popper.Pop();
        Run(0.25f);
        // During the 0.5 s delay the image stays at fwStart, which is 0.
        Assert.Equal(0, popper.image.color.a);
        Run(0.5f);
        Assert.Equal(0.5f, popper.image.color.a, 3);
        Run(1);
        // By the end of the run the fade has completed at fwEnd.
        Assert.Equal(1, popper.image.color.a, 3);
    }

    [Fact]
    public void AlphaPopper2FadesOnlyTheFirstAssignedTargetFromTheCurrentAlphaWhenAsked()
    {
        var both = AlphaPopper(p => (p.image, p.canvasGroup) = (p.gameObject.AddComponent<Image>(), p.gameObject.AddComponent<CanvasGroup>()));
        var group = AlphaPopper(p => (p.canvasGroup, p.spriteRenderer, p.fwCurrentAsStart) = (p.gameObject.AddComponent<CanvasGroup>(), p.gameObject.AddComponent<SpriteRenderer>(), true));
        group.canvasGroup.alpha = 0.6f;
        // Both has an Image and a CanvasGroup, but only the Image fades; the CanvasGroup keeps its
        // alpha of 1.
        both.Pop();
        group.Pop();
        Run(0.5f);
        Assert.Equal(0.5f, both.image.color.a, 3);
        Assert.Equal(1, both.canvasGroup.alpha);
        // fwCurrentAsStart starts the fade from the group's 0.6 instead of fwStart, so halfway
        // gives 0.6 + (1 − 0.6) × 0.5 = 0.8, while the SpriteRenderer stays untouched.
        Assert.Equal(0.8f, group.canvasGroup.alpha, 3);
        Assert.Equal(1, group.spriteRenderer.color.a);
    }

    [Fact]
    public void AlphaPopper2UnpopFadesOutThenDisablesAndEnableMyselfPopsItBack()
    {
        var popper = AlphaPopper(p => (p.image, p.disableMyself) = (p.gameObject.AddComponent<Image>(), true));
        // With no delay, after 0.5 s the reverse fade from 1 to 0 is halfway at 0.5.
        popper.Unpop();
        Run(0.5f);
        Assert.Equal(0.5f, popper.image.color.a, 3);
        Run(1);
        Assert.Equal(0, popper.image.color.a, 3);
        // disableMyself turns the object off once the reverse fade has ended.
        Assert.False(popper.gameObject.activeSelf);

        popper.enableMyself = true;
        // With enableMyself set, Pop turns the inactive object back on and restarts the forward
        // fade from 0.
        popper.Pop();
        Run(0.5f);
        Assert.True(popper.gameObject.activeSelf);
        Assert.Equal(0.5f, popper.image.color.a, 3);
    }

    [Fact]
    public void AlphaPopper2SkipFirstSkipsTheFirstPopOfAwakeOrEnable()
    {
        var onAwake = AlphaPopper(p => (p.image, p.onAwake, p.skipFirst) = (p.gameObject.AddComponent<Image>(), true, true));
        var onEnable = AlphaPopper(p => (p.image, p.onEnable, p.skipFirst) = (p.gameObject.AddComponent<Image>(), true, true));
        // The alpha is set after Make has already activated both objects, so any pop on awake or
        // enable would have moved it away from 0.3.
        onAwake.image.color = onAwake.image.color.seta(0.3f);
        onEnable.image.color = onEnable.image.color.seta(0.3f);
        Run(0.5f);
        Assert.Equal(0.3f, onAwake.image.color.a, 3);
        Assert.Equal(0.3f, onEnable.image.color.a, 3);
    }

    [Fact]
    public void MovementPopper2PopMovesAfterTheSiblingStaggerAndDisablingResetsToTheStart()
    {
        var panel = new GameObject("Panel");
        new GameObject("First").transform.SetParent(panel.transform);
        var popper = Make<MovementPopper2>(p => (p.fwCurve, p.fwStart, p.fwEnd, p.fwDuration, p.fwChildDelay, p.onEnable)
            = (Linear, new Vector3(1, 0, 0), new Vector3(1, 2, 0), 1, 0.5f, true), panel.transform);
        Run(0.25f);
        Near(new Vector3(1, 0, 0), popper.transform.localPosition);
        Run(0.5f);
        // Halfway along the one-second move from (1,0,0) to (1,2,0) gives (1,1,0).
        Near(new Vector3(1, 1, 0), popper.transform.localPosition);
        popper.gameObject.SetActive(false);
        // Deactivating the object returns it to fwStart at once, with no frame in between.
        Near(new Vector3(1, 0, 0), popper.transform.localPosition);
    }

    [Fact]
    public void MovementPopper2UnpopMovesFromReverseStartToEnd()
    {
        var popper = Make<MovementPopper2>(p => (p.rvCurve, p.rvStart, p.rvDuration) = (Linear, new Vector3(0, 2, 0), 1));
        popper.Unpop();
        Run(0.5f);
        // The reverse move runs from rvStart (0,2,0) to the zero default rvEnd, so halfway is
        // (0,1,0).
        Near(new Vector3(0, 1, 0), popper.transform.localPosition);
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    [Fact]
    public void EffectsPopperPlaysAndFiresTheStartAfterTheDelayAndTheEndAfterTheDuration()
    {
        var fired = new List<string>();
        var popper = Make<EffectsPopper>(p =>
        {
            (p.audioSource, p.fwPlayStart, p.fwPlayEnd, p.fwDelay, p.fwDuration) = (p.gameObject.AddComponent<AudioSource>(), Clip("start"), Clip("end"), 0.5f, 0.5f);
            p.fwEventStart.AddListener(() => fired.Add("start"));
            p.fwEventEnd.AddListener(() => fired.Add("end"));
        });
        popper.Pop();
        Run(0.25f);
        Assert.Empty(fired);
        Run(0.25f);
        // Once the 0.5 s delay has passed, the start event fires and the start clip is loaded on
        // the popper's own source.
        Assert.Equal(new[] { "start" }, fired);
        Assert.Equal("start", popper.audioSource.clip.name);
        Run(0.5f);
        // After a further 0.5 s, matching fwDuration, the end event fires and the end clip
        // replaces the start clip.
        Assert.Equal(new[] { "start", "end" }, fired);
        Assert.Equal("end", popper.audioSource.clip.name);
    }

    [Fact]
    public void EffectsPopperReversePlaysThroughSFXManagerWithoutItsOwnSource()
    {
        var sfx = Make<SFXManager>(m => m.audioSource = m.gameObject.AddComponent<AudioSource>());
        // This popper has no AudioSource of its own, so the reverse clip must reach the
        // SFXManager's source.
        var popper = Make<EffectsPopper>(p => (p.rvPlayStart, p.rvDelay) = (Clip("back"), 0.25f));
        popper.Unpop();
        Run(0.25f);
        Assert.Equal("back", sfx.audioSource.clip.name);
    }

    [Fact]
    public void EffectsPopperUsesUpSkipFirstOnlyWhenItsFlagIsSet()
    {
        var fired = 0;
        var popper = Make<EffectsPopper>(p =>
        {
            (p.onEnable, p.skipFirst) = (true, true);
            p.fwEventStart.AddListener(() => fired++);
        });
        Run(0.25f);
        // The first enable is skipped because skipFirst is set.
        Assert.Equal(0, fired);
        popper.gameObject.SetActive(false);
        popper.gameObject.SetActive(true);
        Run(0.25f);
        // Re-enabling fires the start event, so the skip applied only to the first enable.
        Assert.Equal(1, fired);
    }

    [Fact]
    public void FaderRunsTheAlphaDownToExactlyZeroOnEveryEnable()
    {
        Image image = null;
        // The fader is never given the image, so it must find the Image on its own object.
        var fader = Make<Fader>(f => (image, f.startAlpha, f.speed) = (f.gameObject.AddComponent<Image>(), 1, 1));
        Run(0.5f);
        Assert.Equal(0.5f, image.color.a, 3);
        Run(1);
        // At a speed of 1 per second from startAlpha 1, the alpha is exactly 0 after 1.5 s, not
        // merely close to it.
        Assert.Equal(0, image.color.a);
        fader.gameObject.SetActive(false);
        fader.gameObject.SetActive(true);
        Run(0.25f);
        // Re-enabling restarts the fade from startAlpha: 1 − 0.25 × 1 = 0.75.
        Assert.Equal(0.75f, image.color.a, 3);
    }

    [Fact]
    public void InterpolatorFollowsTheCurveByElapsedTimeTimesSpeedFromEnable()
    {
        var interpolator = Make<Interpolator>(i => (i.positionCurve, i.positionStart, i.positionEnd, i.speed) = (Linear, new Vector3(1, 0, 0), new Vector3(4, 0, 0), 2));
        // The start position is applied on enable, before any frame runs.
        Near(new Vector3(1, 0, 0), interpolator.transform.localPosition);
        Run(0.25f);
        // 0.25 s × speed 2 gives curve time 0.5, so x = 1 + (4 − 1) × 0.5 = 2.5.
        Near(new Vector3(2.5f, 0, 0), interpolator.transform.localPosition);
        Run(1);
        // Past curve time 1 the Linear curve holds at 1, so the position stays at the end.
        Near(new Vector3(4, 0, 0), interpolator.transform.localPosition);
    }

    [Fact]
    public void FollowStandsAtTheTargetPlusTheOffsetInTheParentsSpace()
    {
        var parent = new GameObject("Parent").transform;
        parent.localEulerAngles = new Vector3(0, 0, 90);
        parent.localScale = new Vector3(2, 2, 2);
        var target = new GameObject("Target").transform;
        (target.position, target.localEulerAngles) = (new Vector3(3, 0, 0), new Vector3(0, 0, 30));
        var follow = Make<Follow>(f =>
        {
            (f.toFollow, f.offset, f.followZ) = (target, new Vector3(1, 0, 0), false);
            f.transform.position = new Vector3(0, 0, 10);
        }, parent);
        // The offset (1,0,0) is turned 90° about z by the parent to (0,1,0) and doubled by its
        // scale to (0,2,0). Adding this to the target's (3,0,0) gives (3,2), and with followZ off
        // the follower keeps its own z of 10. The follower also takes the target's 30° rotation.
        Near(new Vector3(3, 2, 10), follow.transform.position);
        Near(new Vector3(0, 0, 30), follow.transform.rotation.eulerAngles);
        target.position = new Vector3(5, 1, 0);
        Host.Frame(0.25f);
        // Only after a frame does the follower catch up with the moved target: (5,1) + (0,2) =
        // (5,3).
        Near(new Vector3(5, 3, 10), follow.transform.position);

        var atRoot = Make<Follow>(f => (f.toFollow, f.offset) = (target, new Vector3(1, 0, 0)));
        // Without a parent, the offset is added as it is: (5,1,0) + (1,0,0) = (6,1,0).
        Near(new Vector3(6, 1, 0), atRoot.transform.position);
    }
}
