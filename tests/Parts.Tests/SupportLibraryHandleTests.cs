/*
 * Checks the interaction behaviours and the handles the simulated right hand grabs. Each handle
 * lives on a proxy object and drives a separate visual. Its fields are filled while the proxy is
 * inactive, and it is activated before the grab. MoveHandTo sets the hand position and steps one
 * frame, so each move is read once before the next. Angles come from turning the hand around the
 * handle's axis with OnCircle, so expected angles equal the rotation applied.
 */
using System.Collections.Generic;
using SupportLibrary;
using UnityEngine;
using Varwin.Public;
using Xunit;

namespace Parts.Tests
{
    // The interaction behaviours and the handles the player's hand moves.
    public class SupportLibraryHandleTests : VarwinTest
    {
        /// <summary>
        /// Rotates the vector about the axis through the origin. For example, 30 degrees about X
        /// turns (0,1,0) into (0,0.866,0.5).
        /// </summary>
        private static Vector3 OnCircle(float degrees, Vector3 axis, Vector3 from) => Quaternion.AngleAxis(degrees, axis) * from;

        [Fact]
        public void InteractionBehavioursFollowTheHandsGrabTouchUseAndPointer()
        {
            var target = Placed("Target");
            target.AddComponent<SphereCollider>();
            var grabbable = target.AddComponent<GrabbableBehaviour>();
            var touchable = target.AddComponent<TouchableBehaviour>();
            var usable = target.AddComponent<UsableBehaviour>();
            var pointable = target.AddComponent<PointableBehaviour>();
            GameObject grabbingHand = null;
            grabbable.OnGrabStartEvent.AddListener(context => grabbingHand = context.InteractHand);
            var hand = RightHand.Controller;

            // Grab, touch and use must all be on at once, and the grab start event passes the
            // right hand's object.
            hand.Grab(target);
            hand.TouchStart(target);
            hand.UseStart(target);
            Assert.True(grabbable.IsGrabbed && touchable.IsTouched && usable.IsUsing);
            Assert.Same(RightHand.Transform.gameObject, grabbingHand);

            hand.ForceDropObject();
            hand.TouchEnd(target);
            hand.UseEnd(target);
            Assert.False(grabbable.IsGrabbed || touchable.IsTouched || usable.IsUsing);

            // Pointer in and pointer down set focus and press; pointer out clears both.
            hand.PointerIn(target);
            hand.PointerDown(target);
            Assert.True(pointable.IsInFocus && pointable.IsPressed);
            hand.PointerOut(target);
            Assert.False(pointable.IsInFocus || pointable.IsPressed);
            hand.PointerIn(target); // the press held while the pointer was out comes back
            Assert.True(pointable.IsPressed);
        }

        private LeverHandleBehaviour Lever()
        {
            var visual = Placed("LeverVisual");
            // The lever is limited to -45..45 degrees about X. The proxy starts at (1,1,1), and
            // the hand grabs it from (0,1,0).
            var proxy = Inactive("LeverHandle", Vector3.one);
            var lever = proxy.AddComponent<LeverHandleBehaviour>();
            lever.LeverHandleVisual = visual.transform;
            lever.Axis = Vector3.right;
            lever.MinAngle = -45f;
            lever.MaxAngle = 45f;
            proxy.SetActive(true);
            RightHand.Transform.position = Vector3.up;
            RightHand.Controller.Grab(proxy);
            return lever;
        }

        private static void MoveHandTo(Vector3 position)
        {
            RightHand.Transform.position = position;
            FrameLoop.Step();
        }

        [Fact]
        public void LeverTurnsWithTheHandAndReleaseReturnsItsHandle()
        {
            var lever = Lever();
            var values = new List<float>();
            lever.OnValueChanged.AddListener(values.Add);

            // A 30 degree turn of the hand gives 30 degrees. The value maps -45..45 onto 0..1, so
            // 30 gives (30+45)/90 ≈ 0.833.
            MoveHandTo(OnCircle(30f, Vector3.right, Vector3.up));
            Assert.Equal(30f, lever.CurrentAngle, 2);
            Assert.Equal(75f / 90f, values[^1], 3);
            Assert.True(Quaternion.AngleAxis(30f, Vector3.right) == lever.LeverHandleVisual.localRotation);

            // On release, the proxy moves to the origin instead of its starting point.
            RightHand.Controller.ForceDropObject();
            Assert.False(lever.IsHolding);
            Assert.Equal(Vector3.zero, lever.transform.position);

            // A value of 0 maps back to the lower limit, -45.
            lever.CurrentValue = 0f;
            Assert.Equal(-45f, lever.CurrentAngle, 3);
        }

        [Fact]
        public void LeverStopsAtItsLimitsAndSaysSo()
        {
            var lever = Lever();
            int min = 0, max = 0;
            lever.OnReachedMinAngle.AddListener(() => min++);
            lever.OnReachedMaxAngle.AddListener(() => max++);

            // 80 degrees clamps to 45 and reports the maximum once. Moving back to 10 and then to
            // -60 clamps at -45 and reports the minimum once.
            MoveHandTo(OnCircle(80f, Vector3.right, Vector3.up));
            Assert.Equal(45f, lever.CurrentAngle, 3);
            Assert.Equal((0, 1), (min, max));

            MoveHandTo(OnCircle(10f, Vector3.right, Vector3.up));
            MoveHandTo(OnCircle(-60f, Vector3.right, Vector3.up));
            Assert.Equal(-45f, lever.CurrentAngle, 3);
            Assert.Equal((1, 1), (min, max));
        }

        private SliderHandleBehaviour Slider(SliderHandleBehaviour.SliderType type)
        {
            var proxy = Inactive("SliderHandle");
            var slider = proxy.AddComponent<SliderHandleBehaviour>();
            SetField(slider, "_sliderHandleVisual", Placed("SliderVisual").transform);
            // The anchors span (0,0,0) to (1,0,0), so the handle's x equals its value. There are
            // four steps.
            slider.MinAnchor = Placed("Min").transform;
            slider.MaxAnchor = Placed("Max", Vector3.right).transform;
            slider.SliderVariant = type;
            slider.TotalSteps = 4;
            slider.CurrentValue = 0f; // before Start
            proxy.SetActive(true);
            FrameLoop.Step();
            return slider;
        }

        [Fact]
        public void SliderTakesTheValueOfItsHandleAlongTheAnchors()
        {
            var slider = Slider(SliderHandleBehaviour.SliderType.Free);
            int minReached = 0, maxReached = 0;
            slider.OnMinValueReached.AddListener(() => minReached++);
            slider.OnMaxValueReached.AddListener(() => maxReached++);
            RightHand.Transform.position = Vector3.zero;
            RightHand.Controller.Grab(slider.gameObject);

            // Only the hand's position along the anchor line counts: (0.3,0.2,0) puts the visual
            // at x 0.3.
            MoveHandTo(new Vector3(0.3f, 0.2f, 0f));
            Assert.Equal(0.3f, slider.HandleVisual.position.x, 4);

            // Going past each end twice clamps the handle there and reports each limit only once.
            MoveHandTo(new Vector3(1.5f, 0f, 0f));
            MoveHandTo(new Vector3(1.6f, 0f, 0f));
            MoveHandTo(new Vector3(-0.5f, 0f, 0f));
            MoveHandTo(new Vector3(-0.6f, 0f, 0f));
            Assert.Equal((0f, 1, 1), (slider.HandleVisual.position.x, minReached, maxReached));
            // On release, the proxy moves to the visual's position.
            RightHand.Controller.ForceDropObject();
            Assert.Equal(slider.HandleVisual.position, slider.transform.position);

            // Setting the value directly moves the visual to that fraction of the anchor span.
            slider.CurrentValue = 0.5f;
            Assert.Equal(0.5f, slider.HandleVisual.position.x, 4);
        }

        [Fact]
        public void SteppedSliderSnapsDownToItsStepAndToTheEndsNearThem()
        {
            var slider = Slider(SliderHandleBehaviour.SliderType.Step);

            // With four steps of 0.25, 0.6 drops to 0.5. 0.9 goes up to 1 and 0.1 down to 0, so
            // values near an end are expected to snap to that end.
            slider.CurrentValue = 0.6f;
            Assert.Equal(0.5f, slider.HandleVisual.position.x, 4);
            slider.CurrentValue = 0.9f;
            Assert.Equal(1f, slider.HandleVisual.position.x, 4);
            slider.CurrentValue = 0.1f;
            Assert.Equal(0f, slider.HandleVisual.position.x, 4);
        }

        private ValveWheelBehaviour Valve()
        {
            var proxy = Inactive("Valve");
            var valve = proxy.AddComponent<ValveWheelBehaviour>();
            // Two full turns about Z, with the kernel sliding along Z. The hand grabs at (1,0,0).
            valve.ValveWheelVisual = Placed("Wheel").transform;
            valve.Axis = Vector3.forward;
            valve.NumberOfTurns = 2;
            valve.WheelKernel = Placed("Kernel").transform;
            valve.KernelAxis = Vector3.forward;
            proxy.SetActive(true);
            RightHand.Transform.position = Vector3.right;
            RightHand.Controller.Grab(proxy);
            return valve;
        }

        private static void TurnHand(int quarters)
        {
            // Each quarter turns the hand 90 degrees about Z around the origin and steps one
            // frame. A negative count turns the other way.
            for (var i = 0; i < Mathf.Abs(quarters); i++)
            {
                MoveHandTo(OnCircle(90f * Mathf.Sign(quarters), Vector3.forward, RightHand.Transform.position));
            }
        }

        [Fact]
        public void ValveWheelTurnsWithTheHandAndMovesItsKernel()
        {
            var valve = Valve();

            // Five quarters give 450 degrees. Two turns make 720, so the value is 450/720 = 0.625
            // and the kernel sits at 0.0125 on Z. The visual shows the 90 degrees left over a full
            // turn.
            TurnHand(5);
            Assert.Equal(450f, valve.CurrentWheelAngle, 2);
            Assert.Equal(0.625f, valve.CurrentValue, 4);
            Assert.Equal(0.0125f, valve.WheelKernel.localPosition.z, 5);
            Assert.True(Quaternion.AngleAxis(90f, Vector3.forward) == valve.ValveWheelVisual.localRotation);

            RightHand.Controller.ForceDropObject();
            // After release, a state of 0.25 sets 0.25 × 720 = 180 degrees.
            valve.SetWheelState(0.25f);
            Assert.Equal(180f, valve.CurrentWheelAngle, 3);
        }

        [Fact]
        public void ValveWheelStopsAtItsTurnsAndSaysWhichEnd()
        {
            var valve = Valve();
            int left = 0, right = 0;
            valve.OnReachedLeft.AddListener(() => left++);
            valve.OnReachedRight.AddListener(() => right++);

            // Ten quarters would be 900 degrees; the wheel clamps at 720 and reports only the
            // right end. Ten back stops at 0 and reports the left end.
            TurnHand(10);
            Assert.Equal(720f, valve.CurrentWheelAngle, 2);
            Assert.True(right > 0 && left == 0);

            TurnHand(-10);
            Assert.Equal(0f, valve.CurrentWheelAngle, 2);
            Assert.True(left > 0);
        }

        [Fact]
        public void UnlimitedValveWheelCountsItsTurnsAndReachesNoEnd()
        {
            var valve = Valve();
            // With zero turns there is no limit: the value counts whole turns, 450/360 = 1.25, and
            // the kernel stays at 0.
            valve.NumberOfTurns = 0;
            var values = new List<float>();
            valve.OnValueChanged.AddListener(values.Add);
            // A right-end report would put -1 into the same list, so its absence shows that no end
            // was reached.
            valve.OnReachedRight.AddListener(() => values.Add(-1f));

            TurnHand(5);
            Assert.Equal(450f, valve.CurrentWheelAngle, 2);
            Assert.Equal(1.25f, valve.CurrentValue, 4);
            Assert.Equal(0f, valve.WheelKernel.localPosition.z, 5);
            Assert.Equal(1.25f, values[^1], 4);
            Assert.DoesNotContain(-1f, values);
        }

        [Fact]
        public void LimitedGrabbableKeepsItsTargetWithinReachOfTheSourceAndReturnsIt()
        {
            var parent = Placed("Parent");
            // The target starts 0.45 from the source at the origin along Z, and the hand grabs the
            // proxy at the same point.
            var target = Placed("Target", new Vector3(0f, 0f, 0.45f), parent.transform);
            var proxy = Inactive("Grip", new Vector3(0f, 0f, 0.45f));
            var limited = proxy.AddComponent<LimitedGrabbableBehaviour>();
            limited.TargetObject = target.transform;
            limited.SourcePoint = Placed("Source").transform;
            proxy.SetActive(true);
            RightHand.Transform.position = proxy.transform.position;
            RightHand.Controller.Grab(proxy);

            // With the hand pulled to 2 on Z, the target must be 0.5 from the source after a
            // second of frames.
            MoveHandTo(new Vector3(0f, 0f, 2f));
            FrameLoop.Run(1f);
            Assert.True((target.transform.position - new Vector3(0f, 0f, 0.5f)).magnitude < 0.01f);

            // With the hand just above the source, the target swings up to (0,0.45,0) instead of
            // staying at the 0.5 reached before.
            MoveHandTo(new Vector3(0f, 0.1f, 0f));
            FrameLoop.Run(1f);
            Assert.True((target.transform.position - new Vector3(0f, 0.45f, 0f)).magnitude < 0.01f);

            // After release and a second of frames, the target returns to its start and the proxy
            // to (0,0,0.45).
            RightHand.Controller.ForceDropObject();
            FrameLoop.Run(1f);
            Assert.True((target.transform.position - new Vector3(0f, 0f, 0.45f)).magnitude < 0.01f);
            Assert.Equal(new Vector3(0f, 0f, 0.45f), proxy.transform.position);
        }
    }
}
