/*
 * Tests the code-locked log panel, the hold-to-open LogButton, LogTag's stored toggle and
 * SFXManager playback. Panel creates an EventSystem and an SFXManager with an AudioSource before
 * the Log, because the log's sounds are read back from SFXManager.Instance's audio source by
 * Played. The unlock code is 42.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LogTests : SceneTest
{
    static Log Panel()
    {
        Make<EventSystem>();
        Make<SFXManager>(m => m.audioSource = m.gameObject.AddComponent<AudioSource>());
        return Make<Log>(l =>
        {
            (l.unlockKey, l.errorClip, l.unlockClip) = (42, new AudioClip { name = "error" }, new AudioClip { name = "unlock" });
            (l.container, l.unlocker, l.buttons) = (new GameObject("Container"), new GameObject("Unlocker"), new GameObject("Buttons"));
            (l.stateInfo, l.codeField) = (l.gameObject.AddComponent<Text>(), l.gameObject.AddComponent<InputField>());
        });
    }

    static string Played() { return SFXManager.Instance.audioSource.clip.name; }

    [Fact]
    public void LogOpensLockedAndUnlocksOnTheFrameAfterTheCodeIsTyped()
    {
        var log = Panel();
        Assert.False(log.container.activeSelf);
        log.Open();
        Assert.Equal((true, true, false, true), (log.container.activeSelf, log.unlocker.activeSelf, log.buttons.activeSelf, log.codeField.isFocused));
        // Leading zeros still match key 42. Nothing happens until the next frame, which unlocks
        // the log, shows the buttons, plays the unlock clip and clears the field.
        log.codeField.text = "0042";
        Host.Frame(0.25f);
        Assert.Equal((true, true, "unlock", ""), (log.unlocked, log.buttons.activeSelf, Played(), log.codeField.text));
        Host.Frame(0.25f);
        // After two frames of 0.25 s each, the state line shows the elapsed 0.5 s.
        Assert.Equal("Time: 0.5", log.stateInfo.text);
    }

    [Fact]
    public void LogRejectsAWrongCodeAndCloseLocksAgain()
    {
        var log = Panel();
        log.Open();
        log.codeField.text = "41";
        Host.Frame(0.25f);
        // A frame does not reject or clear a wrong code; only the explicit UnlockAttempt below
        // plays the error clip and empties the field.
        Assert.Equal("41", log.codeField.text);
        log.UnlockAttempt();
        Assert.Equal((false, "error", ""), (log.unlocked, Played(), log.codeField.text));
        // In a debug build, Open unlocks without a code.
        Debug.isDebugBuild = true;
        log.Open();
        Assert.True(log.unlocked);
        log.Close();
        Assert.Equal((false, false), (log.unlocked, log.container.activeSelf));
    }

    [Fact]
    public void LogButtonFiresOnceAfterTheHoldUnlessReleasedAndOnTheBackQuoteKey()
    {
        var fired = 0;
        var button = Make<LogButton>(b => b.holdTimer = 1);
        button.onActivate.AddListener(() => fired++);
        button.ButtonDown();
        // Run(1) is four frames of 0.25 s: nothing fires at exactly the hold time, and by three
        // seconds the button has fired just once.
        Run(1);
        Assert.Equal(0, fired);
        Run(2);
        Assert.Equal(1, fired);
        button.ButtonDown();
        Run(0.75f);
        // Released at 0.75 s, before the one-second hold completes, so nothing fires.
        button.ButtonUp();
        Run(1);
        Assert.Equal(1, fired);
        // The back-quote key fires the button without any hold.
        Host.ReleaseKey(KeyCode.BackQuote);
        Run(0.5f);
        Assert.Equal(2, fired);
    }

    [Fact]
    public void LogTagStartsActiveForANewTagAndClickTogglesTheStoredState()
    {
        var tag = Make<LogTag>(t => (t.group, t.tagField) = (t.gameObject.AddComponent<CanvasGroup>(), t.gameObject.AddComponent<Text>()));
        tag.Setup("Audio");
        // A tag never seen before is stored as 1 under "LogTag_" plus its name, and is shown at
        // full alpha.
        Assert.Equal((1f, 1, "Audio", "Log Tag \"Audio\""), (tag.group.alpha, OPrefs.GetInt("LogTag_Audio"), tag.tagField.text, tag.name));
        tag.OnClick();
        // A click flips the stored value to 0 and dims the group to 0.55, so calling Setup again
        // reads the tag back as inactive.
        Assert.Equal((0.55f, 0), (tag.group.alpha, OPrefs.GetInt("LogTag_Audio")));
        tag.Setup("Audio");
        Assert.False(tag.active);
    }

    [Fact]
    public void SFXManagerPlaysAClipThroughItsAudioSource()
    {
        var sfx = Make<SFXManager>(m => m.audioSource = m.gameObject.AddComponent<AudioSource>());
        SFXManager.Play(new AudioClip { name = "click" });
        Assert.Equal((true, "click"), (sfx.audioSource.isPlaying, Played()));
    }
}
