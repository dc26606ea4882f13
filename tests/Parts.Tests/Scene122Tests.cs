/*
 * Runs scene 122 of the labyrinth example and checks its logic by acting on objects and advancing
 * simulated time. The constructor builds the scene through LabyrinthScene; tests touch, use, grab
 * or enter zones and assert on what the logic shows, hides, plays, moves or writes, naming objects
 * by scene id. The logic's own state is read from LogicOfScene122's private LogicVariable fields
 * by reflection, and timed behaviour is reached by stepping 0.1 s frames until its timer reaches a
 * given second.
 */
using System;
using System.Linq;
using System.Reflection;
using LabyrinthExample;
using UnityEngine;
using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.PlatformAdapter;
using Varwin.Types;
using Varwin.Types.TargetIndicator_bde9c98a1f8a4468984e216f8530a3ae;
using Varwin.Types.VText_176c93d4d27b4f769e31f784b49afb30;
using Xunit;

namespace Parts.Tests
{
    // Scene 122 as the Varwin player hosts it (examples/Labyrinth): objects spawned, LogicOfScene122 started.
    public class Scene122Tests : VarwinTest
    {
        private LabyrinthScene _scene;

        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a freshly built scene.
        /// </summary>
        public Scene122Tests()
        {
            _scene = LabyrinthScene.Build();
        }

        /// <summary>
        /// Fails if the name is not a LogicVariable field of the logic.
        /// </summary>
        private object Variable(string name) =>
            ((LogicVariable)typeof(LogicOfScene122).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_scene.Logic)).Value;

        /// <summary>
        /// Null until the logic sets it, and read as 0 until then; Convert.ToInt32 rounds a
        /// fractional value rather than truncating it.
        /// </summary>
        private int Timer => Convert.ToInt32(Variable("Taimer") ?? 0);
        private bool Shown(int id) => _scene[id].activeSelf;
        private bool Playing(int id) => _scene[id].GetComponent<AudioSource>().isPlaying;
        private VTextWrapper Text(int parent, int index) => (VTextWrapper)_scene.Children(parent)[index].GetWrapper();
        private string Panel(int id) => ((PanelWrapper)_scene.Wrapper(id)).PanelText;
        /// <summary>
        /// Includes inactive objects, so the angle can be read while the arrow is hidden.
        /// </summary>
        private float Arrow(int id) => _scene[id].GetComponentInChildren<UnityEngine.UI.Image>(true).transform.localRotation.eulerAngles.z;

        /// <summary>
        /// One more frame after the timer reaches the second lets the logic act on that value
        /// before the asserts.
        /// </summary>
        private void RunUntilTimer(int seconds)
        {
            while (Timer < seconds)
            {
                FrameLoop.Step(0.1f);
            }

            FrameLoop.Step(0.1f);
        }

        [Fact]
        public void S1_StartPlacesRandomQuotesOnTheTextsAndHiddenCopiesOnTheAchievements()
        {
            // Three distinct non-empty quotes under 1060 are copied in order to the hidden
            // achievements under 1667.
            var quotes = Enumerable.Range(0, 3).Select(i => Text(1060, i).Text).ToList();
            Assert.Equal(3, quotes.Distinct().Count(x => !string.IsNullOrEmpty(x)));
            Assert.Equal(quotes, Enumerable.Range(0, 3).Select(i => Text(1667, i).Text));
            Assert.All(_scene.Children(1667), x => Assert.False(x.activeSelf));
            Assert.Equal(63, ((System.Collections.IList)Variable("Tsitati")).Count);
            Assert.Equal(3, ((WrapperGroup)Variable("Zvuki_labirinta")).Count);
            Assert.Equal(15, ((WrapperGroup)Variable("zoni_zvukov_labirinta")).Count);
            Assert.False(Shown(1997) || Shown(1999) || Shown(2001));
            // 1664 turns 30 degrees about y in 2 s.
            float turn = _scene[1664].transform.eulerAngles.y;
            FrameLoop.Run(2f);
            Assert.Equal(turn + 30f, _scene[1664].transform.eulerAngles.y, 1);
        }

        [Fact]
        public void S2_StartObjectTouchedStartsTheRunAndScalesUpThenHides()
        {
            // Touching 1053 hides 1786, sets START and stops 1907. 1053 then scales up, with x
            // between 0.7 and 0.8 at 1.5 s, and by 3.1 s it is hidden with its scale back at 1.
            _scene.Touch(_scene[1053]);
            FrameLoop.Step();
            Assert.False(Shown(1786));
            Assert.Equal(true, Variable("START"));
            FrameLoop.Run(1.5f);
            Assert.InRange(_scene[1053].transform.localScale.x, 0.7f, 0.8f);
            Assert.True(Shown(1053));
            FrameLoop.Run(1.6f);
            Assert.False(Shown(1053));
            Assert.Equal(1f, _scene[1053].transform.localScale.x, 3);
            Assert.False(Playing(1907));
        }

        [Fact]
        public void S3_TimerCountsFromTheStartAndFiresTheTimedEventsAtTheirSecondAndNotBefore()
        {
            // The timer waits at 0 until the start; using 1053 starts it just as touching does.
            FrameLoop.Run(2f);
            Assert.Equal(0, Timer);
            _scene.Use(_scene[1053]);
            // Each timed event is checked a second before its mark and at it. At 52, 1716 shows at
            // 90 degrees, 1617 hides and 1644 plays; at 60, 1300 and 1906 show; at 65, 1716 hides;
            // at 90, 1617 shows again; at 110, 1717 shows; at 180, 1629 shows at 270.
            RunUntilTimer(51);
            Assert.False(Shown(1716));
            Assert.True(Shown(1617));
            RunUntilTimer(52);
            Assert.True(Shown(1716));
            Assert.True(((TargetIndicatorWrapper)_scene.Wrapper(1716)).IsActive());
            Assert.Equal(90f, Arrow(1716), 1);
            Assert.False(Shown(1617));
            Assert.True(Playing(1644));
            RunUntilTimer(59);
            Assert.False(Shown(1300));
            RunUntilTimer(60);
            Assert.True(Shown(1300) && Shown(1906));
            RunUntilTimer(64);
            Assert.True(Shown(1716));
            RunUntilTimer(65);
            Assert.False(Shown(1716));
            RunUntilTimer(89);
            Assert.False(Shown(1617));
            RunUntilTimer(90);
            Assert.True(Shown(1617));
            Assert.InRange(_scene[1300].transform.position.y, 1f, 2f);
            RunUntilTimer(110);
            Assert.True(Shown(1717));
            RunUntilTimer(179);
            Assert.False(Shown(1629));
            RunUntilTimer(180);
            Assert.True(Shown(1629));
            Assert.Equal(270f, Arrow(1629), 1);
        }

        [Fact]
        public void S4_ZoneEnteredByThePlayerPlaysOneLabyrinthSound_Zone1656Plays1658AndHides()
        {
            // The player entering 1543 stops 1907 and starts exactly one sound under 1618;
            // entering 1656 plays 1658 and hides the zone.
            _scene.Enter(1543, _scene.Player);
            FrameLoop.Step();
            Assert.False(Playing(1907));
            Assert.Single(_scene.Children(1618), x => x.GetComponent<AudioSource>().isPlaying);

            _scene.Enter(1656, _scene.Player);
            FrameLoop.Step();
            Assert.True(Playing(1658));
            Assert.False(Shown(1656));
        }

        [Fact]
        public void ZoneEnteredByAnotherObjectPlaysNothing()
        {
            _scene[1720].AddComponent<SphereCollider>();
            // 1720 is not the player, so both zones ignore it: 1907, playing from the start, is
            // still the only sound and 1656 stays shown.
            _scene.Enter(1543, _scene[1720]);
            _scene.Enter(1656, _scene[1720]);
            FrameLoop.Step();
            Assert.Equal(new[] { "1907" }, _scene.Playing);
            Assert.True(Shown(1656));
        }

        [Fact]
        public void S5_QuoteTouchedTurnsBlackShowsItsAchievementAndCountsOnce()
        {
            // Two touches before a frame still count once; the counter holds the double 1.0.
            _scene.Touch(_scene.Children(1060)[1]);
            _scene.Touch(_scene.Children(1060)[1]);
            FrameLoop.Step();
            Assert.True(Playing(1976));
            Assert.Equal(new Color(0f, 0f, 0f, 1f), Text(1060, 1).TextColor);
            Assert.Equal(new[] { false, true, false }, _scene.Children(1667).Select(x => x.activeSelf));
            Assert.Equal(1.0, Variable("Podschyot_naidennikh_tsitat"));
        }

        [Fact]
        public void S6_FurnitureAndPropsTouchedOrUsedPlayARandomNote()
        {
            // Eight props found by name and four by id, each checked for touching and for using.
            var props = new[] { "statue", "rug", "small table", "flower pot", "window", "clock", "plant", "bed" }.Select(_scene.Named)
                .Concat(new[] { 1742, 1734, 1664, 1032 }.Select(id => _scene[id]));
            foreach (var prop in props)
            {
                foreach (Action<GameObject, float> interact in new Action<GameObject, float>[] { _scene.Touch, _scene.Use })
                {
                    // All notes under 1828 are stopped first, so the assert sees only the one this
                    // interaction started.
                    _scene.Children(1828).ToList().ForEach(x => x.GetComponent<AudioSource>().Stop());
                    interact(prop, 0f);
                    FrameLoop.Step();
                    Assert.Single(_scene.Children(1828), x => x.GetComponent<AudioSource>().isPlaying);
                }
            }
        }

        [Fact]
        public void S7_DoorFinishesTheRun()
        {
            // A 3 s run with one quote found, then the door: only 1908 and 993 play, the player
            // moves to (0, 0, 50) and the panels report 1 of 20 quotes and 3 seconds.
            _scene.Touch(_scene[1053]);
            RunUntilTimer(3);
            _scene.Touch(_scene.Children(1060)[0]);
            _scene.Touch(_scene.Named("door"));
            FrameLoop.Step();
            Assert.Equal(new[] { "1908", "993" }, _scene.Playing.OrderBy(x => x));
            Assert.Equal(new Vector3(0, 0, 50), _scene.Player.transform.position);
            Assert.Equal("Поглощено высказываний: 1 / 20", Panel(1985));
            Assert.Equal("Для выхода из лабиринта осознания, вам понадобилось 3 секунд!", Panel(1990));
            Assert.Equal(true, Variable("FINISh"));
            Assert.True(Shown(1904) && Shown(1999) && Shown(1997));
            Assert.False(Shown(2001) || Shown(1716) || Shown(1629) || Shown(1300) || Shown(1906) || Shown(1527));
        }

        [Fact]
        public void DoorAfter120SecondsShowsTheQuotesRewardOnlyWhenAllTwentyQuotesWereFound()
        {
            // Clears the constructor's scene before building one with 20 passed to Build.
            FrameLoop.Reset();
            _scene = LabyrinthScene.Build(20);
            _scene.Touch(_scene[1053]);
            _scene.Touch(_scene.Children(1060)[19]);
            RunUntilTimer(120);
            // With 1 of 20 quotes found, using 1532 after 120 s shows no reward; with all 20
            // found, it shows 2001 but not 1997.
            _scene.Use(_scene[1532]);
            FrameLoop.Step();
            Assert.False(Shown(1997) || Shown(2001));
            foreach (var quote in _scene.Children(1060).Take(19))
            {
                _scene.Touch(quote);
            }

            _scene.Use(_scene[1532]);
            FrameLoop.Step();
            Assert.Equal("Поглощено высказываний: 20 / 20", Panel(1985));
            Assert.False(Shown(1997));
            Assert.True(Shown(2001));
        }

        [Fact]
        public void S8_PictureShowsItsEmotionOnThePanelAndHidesTheOthers()
        {
            // Touching picture 1871 writes its text to panel 1996 and hides the other pictures.
            _scene.Touch(_scene[1871]);
            FrameLoop.Step();
            Assert.StartsWith("Ой-ой, похоже", Panel(1996));
            Assert.Equal(new[] { 1871 }, LabyrinthScene.Pictures.Where(Shown));
            var interaction = _scene[1865].GetComponent<InteractionBehaviour>();
            Assert.Equal(InteractionBehaviour.Using.WithoutRestrictions, interaction.UsingSetter);
            Assert.Equal(InteractionBehaviour.Touching.True, interaction.TouchingSetter);
        }

        [Fact]
        public void S9_GrabbedObjectHasGravityAndIsNotKinematic_FourSecondsAfterReleaseItIsBackAt1633()
        {
            var body = _scene[1720].GetComponent<Rigidbody>();
            _scene.Grab(_scene[1720]);
            FrameLoop.Step();
            Assert.True(body.useGravity);
            Assert.False(body.isKinematic);
            // The hand is turned before release, and after the return the object's rotation must
            // still be identity.
            InputAdapter.Instance.PlayerController.Nodes.RightHand.Transform.rotation = Quaternion.Euler(0, 45, 0);
            FrameLoop.Step();
            _scene.Drop();
            // Still away 3.9 s after release; by 4.1 s it sits exactly on 1633, kinematic and
            // without gravity.
            FrameLoop.Run(3.9f);
            Assert.NotEqual(_scene[1633].transform.position, _scene[1720].transform.position);
            FrameLoop.Run(0.2f);
            Assert.Equal(_scene[1633].transform.position, _scene[1720].transform.position);
            Assert.Equal(Quaternion.identity, _scene[1720].transform.rotation);
            Assert.False(body.useGravity);
            Assert.True(body.isKinematic);
        }

        [Fact]
        public void S10_UsedOnceItPlaysTurnsShrinksAndRisesAndRefusesMoreTouchesAndUses()
        {
            // By 2 s, 1974 plays and 1975 faces 180 about y; by 4.1 s it has turned back and
            // shrunk to 0.1, and then it rises 1 unit per second.
            _scene.Use(_scene[1970]);
            FrameLoop.Run(2f);
            Assert.True(Playing(1974));
            Assert.Equal(180f, _scene[1975].transform.rotation.eulerAngles.y, 0);
            FrameLoop.Run(2.1f);
            // The absolute dot product is used because q and -q are the same rotation.
            Assert.Equal(1f, Mathf.Abs(Quaternion.Dot(_scene[1975].transform.rotation, Quaternion.identity)), 3);
            Assert.Equal(Vector3.one * 0.1f, _scene[1975].transform.localScale);
            float y = _scene[1975].transform.position.y;
            FrameLoop.Run(7f);
            Assert.Equal(y + 7f, _scene[1975].transform.position.y, 1);

            // Further touches and uses of 1970 or 1975 do not start 1974 again.
            _scene.Touch(_scene[1970]);
            _scene.Use(_scene[1975]);
            _scene.Touch(_scene[1975]);
            FrameLoop.Step();
            Assert.False(Playing(1974));
        }

        [Fact]
        public void S11_Light1297BlinksAlways_1533OnlyWhile1300IsShown()
        {
            // 1297 starts in a non-white colour, is hidden at 3 s and is shown again by 3.3 s;
            // 1533 is white while 1300 is hidden.
            var light1533 = _scene[1533].GetComponent<Light>();
            Assert.NotEqual(new Color(1f, 1f, 1f), _scene[1297].GetComponent<Light>().color);
            FrameLoop.Run(3f);
            Assert.False(Shown(1297));
            FrameLoop.Run(0.3f);
            Assert.True(Shown(1297));
            Assert.Equal(new Color(1f, 1f, 1f), light1533.color);

            // Once 1300 shows, 1533 changes colour and is hidden within 3.1 s.
            _scene[1300].SetActive(true);
            FrameLoop.Step();
            Assert.NotEqual(new Color(1f, 1f, 1f), light1533.color);
            FrameLoop.Run(3.1f);
            Assert.False(Shown(1533));
        }

        [Fact]
        public void S12_CollectorsTeleportThePlayerAwayAndBack()
        {
            // Touching 1664 moves the player to 1657 and hides 960; using 1665 returns the player
            // to the origin and shows 960.
            _scene.Touch(_scene[1664], 0.05f);
            Assert.Equal(_scene[1657].transform.position, _scene.Player.transform.position);
            Assert.False(Shown(960));
            _scene.Use(_scene[1665], 0.05f);
            Assert.Equal(Vector3.zero, _scene.Player.transform.position);
            Assert.True(Shown(960));
        }

        [Fact]
        public void S13_Object1630LoadsTheNextScene()
        {
            _scene.Touch(_scene[1630], 0.05f);
            Assert.Equal("650ad58a-6baf-49d4-a511-dc3d2022a922", _scene.LoadedScene);
        }

        [Fact]
        public void S14_While1300IsShownTheMapMarkerSitsOnTheExitAnd1906And1717FollowThePlayer()
        {
            // With 1300 shown, marker 1527 sits on the child of 1303 at the index of 1296's child
            // on exit 1284, 1906 turns to 270 about z, and 1717 stays 3 above the player at (4, 0,
            // 3).
            _scene.Player.transform.position = new Vector3(4, 0, 3);
            _scene[1300].SetActive(true);
            _scene[1906].SetActive(true);
            FrameLoop.Run(0.5f);
            int exit = Array.IndexOf(_scene.Children(1296), _scene.Children(1296).First(x => x.transform.position == _scene[1284].transform.position));
            Assert.Equal(_scene.Children(1303)[exit].transform.position, _scene[1527].transform.position);
            Assert.Equal(270f, _scene[1906].transform.rotation.eulerAngles.z, 1);
            Assert.Equal(new Vector3(4, 3, 3), _scene[1717].transform.position);
        }
    }
}
