/*
 * Checks that generated object types bind the components of the object they wrap, and how the
 * target indicator, the humanoid bot with its network sync and the wrapper finder behave. Tests
 * build objects with Placed, wrap them with Spawner.Spawn under ids distinct within a test,
 * advance simulated time through FrameLoop and read logged errors from Logged. Float asserts
 * compare to the given number of decimal places.
 */
using HierarchyTool;
using SplinePathLibrary;
using SupportLibrary;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;
using Varwin;
using Varwin.Public;
using Varwin.Types.Door02_f5c7a7a7c9d04777bf4fa2bab4dcbca1;
using Varwin.Types.Head_d3ba93e9c0bb4474b82c28920f64a617;
using Varwin.Types.LabyrinthMind_930e729c29764b999c6c2a3491633a18;
using Varwin.Types.PropBigClock_d2544954eb574350ae7b96d41d46df15;
using Varwin.Types.PropChair07_d020b12fba73486fa81e1fb7411be0a8;
using Varwin.Types.PropCouch06_6299752d797c4dba8f7b4655ab4c5873;
using Varwin.Types.PropFlowerPot01_0333331020c7411c80575db0155864d9;
using Varwin.Types.PropPlant03_6423e7e67bf5429dbb8d31a66d57aebf;
using Varwin.Types.PropRug01_cb0c0d364f7542c39e2bbd9c87bf2a2d;
using Varwin.Types.PropSingleBedYellow_1b55822b4278419ba047e84fe1aed360;
using Varwin.Types.PropSmallTable08_439583dad6924abdb8f227592a065e6d;
using Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4;
using Varwin.Types.SMPropStatue01_b734c077a7254cee9bc77de14959ea6d;
using Varwin.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be;
using Varwin.Types.TargetIndicator_bde9c98a1f8a4468984e216f8530a3ae;
using Varwin.Types.Window_c7310d9d21e74527b98dbbbb31e942f6;
using Xunit;

namespace Parts.Tests
{
    public class ObjectTypeTests : VarwinTest
    {
        // The host builds the object and calls the wrapper type's constructor.
        private static void AssertWrapsPlacedObject<T>() where T : Wrapper
        {
            // The asserts need the built object to carry a VarwinObjectDescriptor and a
            // VarwinObject already.
            var built = Placed(typeof(T).Name);
            var wrapper = Spawner.Spawn<T>(built, 1);
            // Fields are read by name via reflection, since T is only known as a Wrapper;
            // Assert.Same demands the object's own components.
            Assert.Same(built.GetComponent<VarwinObjectDescriptor>(), typeof(T).GetField("VarwinObjectDescriptor").GetValue(wrapper));
            Assert.Same(built.GetComponent<VarwinObject>(), typeof(T).GetField("VarwinObject_0").GetValue(wrapper));
        }

        [Fact]
        public void PropsWrapTheirPlacedObject()
        {
            // Eleven prop types, each spawned on a fresh object.
            AssertWrapsPlacedObject<WindowWrapper>();
            AssertWrapsPlacedObject<PropChair07Wrapper>();
            AssertWrapsPlacedObject<PropRug01Wrapper>();
            AssertWrapsPlacedObject<PropSmallTable08Wrapper>();
            AssertWrapsPlacedObject<PropBigClockWrapper>();
            AssertWrapsPlacedObject<Door02Wrapper>();
            AssertWrapsPlacedObject<PropSingleBedYellowWrapper>();
            AssertWrapsPlacedObject<PropCouch06Wrapper>();
            AssertWrapsPlacedObject<SMPropStatue01Wrapper>();
            AssertWrapsPlacedObject<PropFlowerPot01Wrapper>();
            AssertWrapsPlacedObject<PropPlant03Wrapper>();
        }

        [Fact]
        public void LabyrinthMindAndHeadBindTheirObject()
        {
            var mind = Placed("Mind").AddComponent<LabyrinthMind>();
            // The wrapper fields must hold the components added before spawning.
            Assert.Same(mind, Spawner.Spawn<LabyrinthMindWrapper>(mind.gameObject, 1).LabyrinthMind_0);
            var head = Placed("Head").AddComponent<Head>();
            Assert.Same(head, Spawner.Spawn<HeadWrapper>(head.gameObject, 2).Head_0);
        }

        [Fact]
        public void SplinePathPointBindsItsPointObjectAndPreview()
        {
            var built = Placed("Point");
            var point = built.AddComponent<SplinePathPoint>();
            var shared = built.AddComponent<SplinePathPointSharedBehaviour>();
            var preview = built.AddComponent<BaseEditorPreviewBehaviour>();
            // Two components are listed in the descriptor under the wrapper's field names; the
            // SplinePathPoint gets no entry, yet the test expects it bound too.
            var components = built.AddComponent<VarwinObjectDescriptor>().Components;
            components.Add(new ComponentReference { Name = "SplinePathTargetTransform_0", Component = shared });
            components.Add(new ComponentReference { Name = "BaseEditorPreviewBehaviour_0", Component = preview });

            var wrapper = Spawner.Spawn<SplinePathPointWrapper>(built, 1);

            Assert.Same(shared, wrapper.SplinePathTargetTransform_0);
            Assert.Same(point, wrapper.SplinePathPoint_0);
            Assert.Same(preview, wrapper.BaseEditorPreviewBehaviour_0);
        }

        /// <summary>
        /// The arrow is an Image on a child; its transform is what the angle asserts read.
        /// </summary>
        private static (TargetIndicatorWrapper wrapper, Transform arrow) Indicator()
        {
            var built = Placed("Indicator");
            built.AddComponent<TargetIndicator>();
            var arrow = Placed("Arrow", parent: built.transform).AddComponent<Image>();
            return (Spawner.Spawn<TargetIndicatorWrapper>(built, 1), arrow.transform);
        }

        [Fact]
        public void TargetIndicatorPointsAtItsTargetWhileOn()
        {
            var (indicator, arrow) = Indicator();
            var target = Spawner.Spawn<Wrapper>(Placed("Target", new Vector3(5, 0, 5)), 2);

            // Turned off before the first frame, the indicator is inactive, its arrow object is
            // deactivated and the arrow's z angle stays 0 despite the target.
            indicator.SetTarget(target);
            indicator.TurnOff();
            FrameLoop.Step();
            Assert.False(indicator.IsActive());
            Assert.False(arrow.gameObject.activeSelf);
            Assert.Equal(0f, arrow.localRotation.eulerAngles.z, 3);

            indicator.TurnOn();
            FrameLoop.Step();
            Assert.True(indicator.IsActive());
            // Expected arrow angles: a target at (5, 0, 5), to the right, gives 270; straight
            // above gives 0; to the left gives 90.
            Assert.Equal(270f, arrow.localRotation.eulerAngles.z, 3);

            indicator.SetTargetObject(Placed("Above", new Vector3(0, 5, 1)));
            FrameLoop.Step();
            Assert.Equal(0f, arrow.localRotation.eulerAngles.z, 3);
            // A component is accepted as the target object as well as a GameObject.
            indicator.SetTargetObject(Placed("Left", new Vector3(-5, 0, 1)).AddComponent<Highlighter>());
            FrameLoop.Step();
            Assert.Equal(90f, arrow.localRotation.eulerAngles.z, 3);
        }

        [Fact]
        public void TargetIndicatorSeesTargetsInFrontAndRefusesANonWrapper()
        {
            var (indicator, _) = Indicator();
            Assert.False(indicator.IsCameraSeeTarget());
            indicator.SetTarget(Spawner.Spawn<Wrapper>(Placed("Front", new Vector3(1, 0, 3)), 2));
            Assert.True(indicator.IsCameraSeeTarget());

            // A string is refused with a logged type error and the earlier target stays, so it is
            // still seen.
            indicator.SetTarget("Behind");
            Assert.True(indicator.IsCameraSeeTarget());
            Assert.Contains("Error: TargetIndicatorWrapper.SetTarget: argument 0 (Behind) has the wrong type", Logged);

            // (1, 0, 3) counts as in front and (0, 0, -3) as behind; with no target nothing is
            // seen.
            indicator.SetTargetObject(Placed("Behind", new Vector3(0, 0, -3)));
            Assert.False(indicator.IsCameraSeeTarget());
        }

        [Fact]
        public void BotWalksTurnsAndJumpsByItsVariables()
        {
            var built = Placed("Bot");
            built.AddComponent<SKHumanoidBot>();
            var bot = Spawner.Spawn<SKHumanoidBotWrapper>(built, 1);

            // Forward is set as an int and read back as a float; 2 units per second for 1 s ends
            // at z = 2.
            bot.Forward = 2;
            FrameLoop.Run(1f);
            Assert.Equal(2f, bot.Forward);
            Assert.Equal(2f, built.transform.position.z, 3);

            bot.Forward = 0.0;
            // Rotation 90 turns the bot to y = 90 within one second.
            bot.Rotation = 90;
            FrameLoop.Run(1f);
            Assert.Equal(90f, built.transform.rotation.eulerAngles.y, 2);

            // A string is refused with a logged error and Forward keeps its value, 0.
            bot.Forward = "fast";
            Assert.Equal(0f, bot.Forward);
            Assert.Contains("Error: SKHumanoidBotWrapper.Forward: fast has the wrong type", Logged);

            bot.Rotation = 0;
            // At 0.2 s the bot is airborne between 0.5 and 1 with Jumping set; a second later it
            // has landed at (0, 0, 2) and Jumping is clear.
            bot.Jump();
            FrameLoop.Run(0.2f);
            Assert.True(bot.HumanoidBotRef.Jumping);
            Assert.InRange(built.transform.position.y, 0.5f, 1f);
            FrameLoop.Run(1f);
            Assert.False(bot.HumanoidBotRef.Jumping);
            Assert.True((built.transform.position - new Vector3(0, 0, 2)).magnitude < 0.001f);
        }

        /// <summary>
        /// Forward is set before Spawn, so a server bot starts out sending that value.
        /// </summary>
        private static (SKHumanoidBot bot, SKHumanoidBotNetwork sync) NetworkBot(bool asServer, float forward)
        {
            var built = Placed("Bot");
            var bot = built.AddComponent<SKHumanoidBot>();
            var sync = built.AddComponent<SKHumanoidBotNetwork>();
            bot.Forward = forward;
            built.AddComponent<NetworkObject>().Spawn(asServer);
            return (bot, sync);
        }

        [Fact]
        public void NetworkBotFollowsReceivedValuesOnAClientAndPushesChangesFromTheServer()
        {
            var (client, received) = NetworkBot(false, 0f);
            // On a client, writes to the network variables reach the bot without stepping a frame.
            received.Forward.Value = 1.5f;
            received.Rotation.Value = 30f;
            received.Jumping.Value = true;
            Assert.Equal((1.5f, 30f, true), (client.Forward, client.Rotation, client.Jumping));

            var (server, sent) = NetworkBot(true, 1f);
            Assert.Equal(1f, sent.Forward.Value);
            // A 0.0005 change is not sent after a frame; a 0.01 change is, together with the new
            // rotation.
            server.Forward = 1.0005f;
            FrameLoop.Step();
            Assert.Equal(1f, sent.Forward.Value);
            server.Forward = 1.01f;
            server.Rotation = 45f;
            FrameLoop.Step();
            Assert.Equal((1.01f, 45f), (sent.Forward.Value, sent.Rotation.Value));
        }

        [Fact]
        public void NetworkBotOnTheServerSendsItsJumpAndLanding()
        {
            var (server, sent) = NetworkBot(true, 0f);
            // The jump is sent on the next frame and the landing within the following second.
            server.Jump();
            FrameLoop.Step();
            Assert.True(sent.Jumping.Value);
            FrameLoop.Run(1f);
            Assert.False(sent.Jumping.Value);
        }

        [Fact]
        public void WrapperFinderFindsChildrenParentsAndRootsByName()
        {
            var room = Spawner.Spawn<Wrapper>(Placed("Room"), 1);
            var table = Spawner.Spawn<Wrapper>(Placed("Table", parent: room.GetGameObject().transform), 2);
            var lamp = Spawner.Spawn<Wrapper>(Placed("Lamp", parent: table.GetGameObject().transform), 3);
            Placed("Floor");

            // Only direct children count: Room lists Table, not Lamp.
            Assert.Equal(new[] { table }, WrapperFinderUtility.GetChildren(room));
            Assert.Equal(new[] { lamp }, WrapperFinderUtility.GetChildren(table));
            Assert.Same(room, WrapperFinderUtility.GetParent(table));
            // A root wrapper has no parent.
            Assert.Null(WrapperFinderUtility.GetParent(room));
            Assert.Same(room, WrapperFinderUtility.GetWrapperByName("Room"));
            // Floor has no wrapper, so its name finds nothing, just like an unknown name.
            Assert.Null(WrapperFinderUtility.GetWrapperByName("Floor"));
            Assert.Null(WrapperFinderUtility.GetWrapperByName("Attic"));
        }
    }
}
