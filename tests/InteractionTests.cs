/*
 * Checks how an InteractionHotspot routes input and gesture results. Each test builds a hotspot
 * with a tap entry and a swipe entry bound to one Recorder, plus a drag entry with no listener. It
 * pushes all seven Send calls through the hotspot and reads back the strings the Recorder logged.
 * The tests cover matching by result type, rebinding with SetListener, delivery after Destroy, the
 * names and message set by OnDrawGizmosSelected, and the state flags of results.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InteractionTests : SceneTest
{
    /// <summary>
    /// Implements both listener interfaces so that one object can serve input and gesture entries
    /// at once; only the start line includes the hotspot's name, which shows that the hotspot
    /// passes itself in.
    /// </summary>
    class Recorder : MonoBehaviour, IInputListener, IGestureListener
    {
        public readonly List<string> got = new List<string>();
        public void OnInputStart(InteractionHotspot h, InputResult r) { got.Add(h.name + " start " + r.type); }
        public void OnInputUpdate(InteractionHotspot h, InputResult r) { got.Add("update " + r.type); }
        public void OnInputEnd(InteractionHotspot h, InputResult r) { got.Add("end " + r.type); }
        public void OnGestureResult(InteractionHotspot h, GestureResult r) { got.Add("result " + r.type); }
        public void OnGestureRevoked(InteractionHotspot h, GestureResult r) { got.Add("revoked " + r.type); }
        public void OnGestureFinished(InteractionHotspot h, GestureResult r) { got.Add("finished " + r.type); }
        public void OnGestureCanceled(InteractionHotspot h, GestureResult r) { got.Add("canceled " + r.type); }
    }

    static InteractionHotspot Hotspot(Recorder listener)
    {
        return Make<InteractionHotspot>(h =>
        {
            h.input.Add(new InputHotspotEvent { type = "tap", listener = listener.gameObject });
            // Has no listener, so drag results have nowhere to go, and the gizmo test expects this
            // entry to be named by its type alone.
            h.input.Add(new InputHotspotEvent { type = "drag" });
            h.gestures.Add(new GestureHotspotEvent { type = "swipe", listener = listener.gameObject });
        });
    }

    static void SendAll(InteractionHotspot hotspot, string input, string gesture)
    {
        hotspot.SendInputStart(new InputResult(input));
        hotspot.SendInputUpdate(new InputResult(input));
        hotspot.SendInputEnd(new InputResult(input));
        hotspot.SendGestureResult(new GestureResult(gesture));
        hotspot.SendGestureRevoked(new GestureResult(gesture));
        hotspot.SendGestureFinished(new GestureResult(gesture));
        hotspot.SendGestureCanceled(new GestureResult(gesture));
    }

    [Fact]
    public void HotspotHandsEachResultToTheListenerOfEveryEntryOfItsTypeOnly()
    {
        var listener = Make<Recorder>();
        var hotspot = Hotspot(listener);
        // Drag matches only the listenerless entry and pinch matches no entry, so nothing is
        // recorded.
        SendAll(hotspot, "drag", "pinch");
        Assert.Empty(listener.got);
        SendAll(hotspot, "tap", "swipe");
        // The hotspot's object is called InteractionHotspot because Make names each new object
        // after its component type.
        Assert.Equal(new[] { "InteractionHotspot start tap", "update tap", "end tap", "result swipe", "revoked swipe", "finished swipe", "canceled swipe" }, listener.got);
    }

    [Fact]
    public void SetListenerRebindsOnlyTheEntriesWhoseInterfaceTheListenerHasAndDestroyStopsDelivery()
    {
        var first = Make<Recorder>();
        var hotspot = Hotspot(first);
        // PositionLooper implements neither listener interface, so the seven calls below still
        // reach the first Recorder.
        var neither = Make<PositionLooper>().gameObject;
        hotspot.SetListener(neither);
        SendAll(hotspot, "tap", "swipe");
        Assert.Equal(7, first.got.Count);
        var second = Make<Recorder>();
        hotspot.SetListener(second.gameObject);
        // The second Recorder has both interfaces and would now receive results, so its empty list
        // is due only to the hotspot being destroyed.
        Object.Destroy(hotspot);
        SendAll(hotspot, "tap", "swipe");
        Assert.Empty(second.got);
    }

    [Fact]
    public void DrawGizmosSelectedNamesTheEntriesAndChecksForACollider()
    {
        var hotspot = Hotspot(Make<Recorder>());
        hotspot.SendMessage("OnDrawGizmosSelected");
        // An entry with a listener is named "type ~ listener object name"; one without a listener
        // shows its type only.
        Assert.Equal(("tap ~ Recorder", "drag"), (hotspot.input[0].name, hotspot.input[1].name));
        Assert.Equal("MISSING 2D COLLIDER or CANVAS ELEMENTS!", hotspot.message);
        // Once a 2D collider is present, the next gizmo pass replaces the warning.
        hotspot.gameObject.AddComponent<Collider2D>();
        hotspot.SendMessage("OnDrawGizmosSelected");
        Assert.Equal("All seems fine and ready to be used", hotspot.message);
    }

    [Fact]
    public void ResultsStartActiveOrDetectingAndReportResultsAndEndByState()
    {
        var input = new InputResult("tap");
        var gesture = new GestureResult("swipe");
        // A new input result counts as having results, while a new gesture result is still
        // detecting and has none.
        Assert.Equal((true, false, true, false), (input.HasResults(), input.HasEnded(), gesture.IsDetecting(), gesture.HasResults()));
        gesture.SetFinished();
        Assert.Equal((true, true), (gesture.HasResults(), gesture.HasEnded()));
        // Canceling ends the input with no results, whereas finishing the gesture ended it with
        // results.
        input.SetCanceled();
        Assert.Equal((false, true), (input.HasResults(), input.HasEnded()));
    }
}
