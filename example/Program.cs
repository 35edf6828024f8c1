// The start: does the host's part for one scene of the project's components on the engine's
// stand-in (stubs/): sets their fields as the inspector would, activates the scene, runs frames
// and prints what the components did.
using System;
using UnityEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// One curve, from value 0 at time 0 to value 1 at time 1, is shared by every component below.
var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
var scene = new GameObject("Scene");
// The scene stays inactive while it is built. AddComponent only awakes and enables a behaviour
// whose object is active in the hierarchy, so every field below is set before any Awake or
// OnEnable runs.
scene.SetActive(false);
// Each object is parented under the scene, so the single activation at the end reaches all of
// them.
GameObject Child(string name)
{
    var go = new GameObject(name);
    go.transform.SetParent(scene.transform);
    return go;
}
// Only the name matters here, because AudioSource.Play logs the clip's name after its object's
// name.
AudioClip Clip(string name) => new AudioClip { name = name };

// Its OnEnable makes it EventSystem.current once the scene is activated.
Child("EventSystem").AddComponent<EventSystem>();
var sfx = Child("SFX").AddComponent<SFXManager>();
// SFXManager.Play goes through Instance.audioSource, and Instance is set only when this component
// awakes at activation.
sfx.audioSource = sfx.gameObject.AddComponent<AudioSource>();

var popper = Child("Title").AddComponent<AlphaPopper2>();
popper.image = popper.gameObject.AddComponent<Image>();
(popper.fwScaleCurve, popper.fwEnd, popper.fwDuration, popper.onEnable) = (curve, 1, 1, true);
(popper.rvScaleCurve, popper.rvStart, popper.rvDuration, popper.disableMyself) = (curve, 1, 0.5f, true);

var mover = Child("Panel").AddComponent<MovementPopper2>();
(mover.fwCurve, mover.fwEnd, mover.fwDelay, mover.fwDuration, mover.onEnable) = (curve, new Vector3(0, 2, 0), 0.5f, 1, true);
var effects = mover.gameObject.AddComponent<EffectsPopper>();
(effects.fwPlayStart, effects.fwPlayEnd, effects.fwDuration, effects.onEnable) = (Clip("whoosh"), Clip("ding"), 1, true);
// Prints the simulated clock when the effects' end event fires.
effects.fwEventEnd.AddListener(() => Console.WriteLine("EffectsPopper: end event at " + Time.time + " s"));

// fader keeps the Image rather than the Fader, so the frame loop can print the curtain's alpha.
var fader = Child("Curtain").AddComponent<Image>();
fader.gameObject.AddComponent<Fader>();
var interpolator = Child("Glider").AddComponent<Interpolator>();
(interpolator.positionCurve, interpolator.positionEnd, interpolator.speed) = (curve, new Vector3(4, 0, 0), 0.5f);
var follow = Child("Shadow").AddComponent<Follow>();
(follow.toFollow, follow.offset, follow.followY) = (interpolator.transform, new Vector3(0, 0, 1), false);

var loopers = Child("Loopers");
// Counts how often the event looper raises onStart; the count is printed as 'cycle'.
var cycles = 0;
var eventLooper = loopers.AddComponent<EventLooper>();
eventLooper.onStart.AddListener(() => cycles++);
var position = loopers.AddComponent<PositionLooper>();
(position.positionEnd, position.movementCurve) = (new Vector3(0, 0, 1), curve);
var rotation = loopers.AddComponent<RotationLooper>();
(rotation.rotationEnd, rotation.rotationCurve) = (new Vector3(0, 90, 0), curve);
var scale = loopers.AddComponent<ScaleLooper>();
(scale.scaleStart, scale.scaleEnd, scale.scaleCurve) = (new Vector3(1, 1, 1), new Vector3(2, 2, 2), curve);
var volume = loopers.AddComponent<VolumeLooper>();
(volume.audioSource, volume.volumeEnd, volume.volumeCurve, volume.modifier) = (loopers.AddComponent<AudioSource>(), 1, curve, 0.5f);
// onEnable and loop are set through the common BaseLooper type, which all five loopers share.
foreach (var looper in new BaseLooper[] { eventLooper, position, rotation, scale, volume })
    (looper.onEnable, looper.loop) = (true, true);

var listener = Child("Listener");
// Both hotspot entries point at this object. Their Initialize finds its IInputListener and
// IGestureListener through GetComponent, and PrintingListener implements both, so it prints every
// call handed on.
listener.AddComponent<PrintingListener>();
var hotspot = Child("Button").AddComponent<InteractionHotspot>();
hotspot.gameObject.AddComponent<RectTransform>();
hotspot.input.Add(new InputHotspotEvent { type = "tap", listener = listener });
hotspot.gestures.Add(new GestureHotspotEvent { type = "swipe", listener = listener });

var log = Child("Log").AddComponent<Log>();
(log.unlockKey, log.errorClip, log.unlockClip) = (42, Clip("buzz"), Clip("chime"));
(log.container, log.unlocker, log.buttons) = (Child("Log Container"), Child("Log Unlocker"), Child("Log Buttons"));
log.stateInfo = Child("Log State").AddComponent<Text>();
log.codeField = Child("Log Code").AddComponent<InputField>();
var logButton = Child("Log Button").AddComponent<LogButton>();
logButton.onActivate.AddListener(log.Open);
var logTag = Child("Tag").AddComponent<LogTag>();
(logTag.group, logTag.tagField) = (logTag.gameObject.AddComponent<CanvasGroup>(), logTag.gameObject.AddComponent<Text>());

// SetActive records which objects change activity. For each of them, it awakes every behaviour the
// first time and then calls OnEnable, in tree order.
scene.SetActive(true);
// Fifty frames of 0.05 s run the clock to 2.5 s. Every tenth frame prints a status line, at 0.5,
// 1.0, 1.5, 2.0 and 2.5 s.
for (int frame = 1; frame <= 50; frame++)
{
    Host.Frame(0.05f);
    if (frame % 10 == 0)
        Console.WriteLine($"t={Time.time:F1}s title alpha {popper.image.color.a:F2}, panel {mover.transform.localPosition}, curtain alpha {fader.color.a:F2}, "
            + $"glider {interpolator.transform.position}, shadow {follow.transform.position}; loopers: cycle {cycles}, position {position.transform.localPosition}, "
            + $"rotation {rotation.transform.localEulerAngles}, scale {scale.transform.localScale}, volume {volume.audioSource.volume:F2}");
}

popper.Unpop();
// Twelve frames of 0.05 s give 0.6 s, which is past the 0.5 s rvDuration set on the popper.
for (int frame = 0; frame < 12; frame++)
    Host.Frame(0.05f);
Console.WriteLine($"AlphaPopper2 unpopped: alpha {popper.image.color.a:F2}, active {popper.gameObject.activeSelf}");
// Draws the public fields of eventLooper only, with all five loopers as the selection. A button
// labelled 'Full Stop' reports a click, and ButtonsDrawer then calls the paired method on each of
// the five.
Inspector.Draw("Full Stop", eventLooper, position, rotation, scale, volume);
Console.WriteLine($"Inspector 'Full Stop' on the loopers: position {position.transform.localPosition}, scale {scale.transform.localScale}");

// 'tap' is the type of the input entry and 'swipe' that of the gesture entry; 'drag' matches
// neither.
hotspot.SendInputStart(new InputResult("tap"));
hotspot.SendInputEnd(new InputResult("drag"));
hotspot.SendGestureResult(new GestureResult("swipe"));
// SendMessage calls OnDrawGizmosSelected, whether private or not, on each component of the
// button's object.
hotspot.SendMessage("OnDrawGizmosSelected");
// SetName builds an entry's name from its type and listener; for example, 'tap' and 'Listener'
// give 'tap ~ Listener'.
Console.WriteLine($"Hotspot entries '{hotspot.input[0].name}', '{hotspot.gestures[0].name}': {hotspot.message}");

// GetKeyUp reports the released key only during the next frame, and Frame clears it at its end.
Host.ReleaseKey(KeyCode.BackQuote);
Host.Frame(0.05f);
Console.WriteLine($"Log opened: container {log.container.activeSelf}, buttons {log.buttons.activeSelf}, code field focused {log.codeField.isFocused}");
log.codeField.text = "0042";
Host.Frame(0.05f);
Host.Frame(0.05f);
Console.WriteLine($"Log after typing 0042: unlocked {log.unlocked}, buttons {log.buttons.activeSelf}, state '{log.stateInfo.text}'");

logTag.Setup("Audio");
Console.WriteLine($"{logTag.name}: active {logTag.active}, alpha {logTag.group.alpha}");
logTag.OnClick();
// OPrefs.GetInt gives 0 for a key that was never stored, so a 0 here can also mean the click
// stored nothing.
Console.WriteLine($"{logTag.name} clicked: active {logTag.active}, alpha {logTag.group.alpha}, stored {OPrefs.GetInt("LogTag_Audio")}");

/// <summary>The game's listener for this scene: prints what the hotspot hands on.</summary>
class PrintingListener : MonoBehaviour, IInputListener, IGestureListener
{
    /// <summary>
    /// Prints, for example, 'Button -&gt; listener: input start (tap)'; a component's name is its
    /// object's name.
    /// </summary>
    static void Say(string what, InteractionHotspot hotspot, string type) => Console.WriteLine($"{hotspot.name} -> listener: {what} ({type})");
    public void OnInputStart(InteractionHotspot hotspot, InputResult result) => Say("input start", hotspot, result.type);
    public void OnInputUpdate(InteractionHotspot hotspot, InputResult result) => Say("input update", hotspot, result.type);
    public void OnInputEnd(InteractionHotspot hotspot, InputResult result) => Say("input end", hotspot, result.type);
    public void OnGestureResult(InteractionHotspot hotspot, GestureResult result) => Say("gesture result", hotspot, result.type);
    public void OnGestureRevoked(InteractionHotspot hotspot, GestureResult result) => Say("gesture revoked", hotspot, result.type);
    public void OnGestureFinished(InteractionHotspot hotspot, GestureResult result) => Say("gesture finished", hotspot, result.type);
    public void OnGestureCanceled(InteractionHotspot hotspot, GestureResult result) => Say("gesture canceled", hotspot, result.type);
}
