/*
 * Builds bare GameObjects under integer ids, spawns each as a Varwin wrapper of a given type,
 * starts LogicOfScene122, and then lets callers act as the right hand or fire a zone's trigger.
 * Build creates the player rig first, then the plain objects, lights, sounds, panels and
 * indicators, then the children under their list parents and the named props. It then hides some
 * objects and runs 0.2 s of frames. The indexer, Wrapper, Children and Named all read the one
 * _objects dictionary, so a parent id must be added before any child refers to it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Varwin;
using Varwin.PlatformAdapter;
using Varwin.Types;
using Varwin.Types.CustomZone_610793b3a89e405daa2ecf1527337d5a;
using Varwin.Types.Door02_f5c7a7a7c9d04777bf4fa2bab4dcbca1;
using Varwin.Types.PropBigClock_d2544954eb574350ae7b96d41d46df15;
using Varwin.Types.PropFlowerPot01_0333331020c7411c80575db0155864d9;
using Varwin.Types.PropPlant03_6423e7e67bf5429dbb8d31a66d57aebf;
using Varwin.Types.PropRug01_cb0c0d364f7542c39e2bbd9c87bf2a2d;
using Varwin.Types.PropSingleBedYellow_1b55822b4278419ba047e84fe1aed360;
using Varwin.Types.PropSmallTable08_439583dad6924abdb8f227592a065e6d;
using Varwin.Types.SMPropStatue01_b734c077a7254cee9bc77de14959ea6d;
using Varwin.Types.TargetIndicator_bde9c98a1f8a4468984e216f8530a3ae;
using Varwin.Types.VarwinAudio_5224d1b14af24efa86f01b8fcc1065c3;
using Varwin.Types.VarwinImage_a04929dca29d4babbbd1fb979d93af47;
using Varwin.Types.VText_176c93d4d27b4f769e31f784b49afb30;
using Varwin.Types.Window_c7310d9d21e74527b98dbbbb31e942f6;

namespace LabyrinthExample
{
    // The Varwin player's part for scene 122: builds the objects its logic names (with a few children under each
    // list parent), spawns them as Varwin objects, starts LogicOfScene122 and raises the player's interactions.
    public class LabyrinthScene
    {
        public static readonly int[] Zones = { 1535, 1656, 1543, 1653, 1547, 1655, 1537, 1626, 1624, 1622, 1620, 1647, 1649, 1628, 1651 };
        public static readonly int[] Pictures = { 1865, 1867, 1869, 1871, 1873 };
        private static readonly int[] Plain = { 960, 1032, 1053, 1060, 1284, 1296, 1300, 1303, 1527, 1532, 1617, 1618, 1619, 1630, 1633,
            1657, 1664, 1665, 1667, 1717, 1720, 1729, 1734, 1742, 1786, 1795, 1828, 1874, 1904, 1906, 1970, 1975, 1997, 1999, 2001 };
        /// <summary>
        /// Every id here must already be in _objects when the hiding loop runs, or the indexer
        /// throws KeyNotFoundException. These ids come from Plain and from the two indicators.
        /// </summary>
        private static readonly int[] Hidden = { 1300, 1629, 1716, 1717, 1904, 1906 };

        private readonly Dictionary<int, GameObject> _objects = new Dictionary<int, GameObject>();

        public GameObject this[int id] => _objects[id];
        public Wrapper Wrapper(int id) => _objects[id].GetWrapper();
        /// <summary>
        /// Returns only direct children, found by scanning every stored object. It throws if id was
        /// never added.
        /// </summary>
        public GameObject[] Children(int id) => _objects.Values.Where(x => x.transform.parent == _objects[id].transform).ToArray();
        public IEnumerable<GameObject> Objects => _objects.Values;
        public GameObject Player => _objects[522];
        public LogicOfScene122 Logic { get; private set; }
        public string LoadedScene { get; private set; }

        private static HandController Hand => InputAdapter.Instance.PlayerController.Nodes.RightHand.Controller;

        // Builds the scene with the given number of quote texts (and as many achievements), then starts the logic.
        public static LabyrinthScene Build(int quotes = 3)
        {
            var scene = new LabyrinthScene();
            // A fresh PlayerController is installed before anything reads InputAdapter, because
            // both the rig and the Hand property come from it.
            InputAdapter.Instance.PlayerController = new PlayerController();
            var rig = InputAdapter.Instance.PlayerController.Nodes.Rig.Transform.gameObject;
            // The collider gives Enter a Collider to pass for the player; without it,
            // GetComponent<Collider>() would hand the zone null.
            rig.AddComponent<SphereCollider>();
            scene.Spawn<PlayerWrapper>(522, rig);
            // Ids for generated objects start above every fixed id in the arrays (the highest is
            // 2001). With quotes = 3 they run from 3000 to 3026.
            int next = 3000;
            foreach (int id in Plain)
            {
                // Each object's name is its id as text, which is what Named and the printed names
                // use.
                scene.Add<Wrapper>(id, id.ToString());
            }

            scene[960].transform.position = new Vector3(-4, 0, 0);
            scene[1053].transform.localScale = Vector3.one * 0.5f;
            scene[1619].transform.position = new Vector3(0, 0, 50);
            scene[1633].transform.position = new Vector3(3, 0, 0);
            scene[1657].transform.position = new Vector3(10, 0, 10);
            var body = scene[1720].AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            scene[1729].transform.position = new Vector3(0, 1, 0);
            foreach (int id in new[] { 1297, 1533 })
            {
                scene.Add<Wrapper>(id, id.ToString()).AddComponent<Light>();
            }

            foreach (int id in new[] { 993, 1644, 1658, 1907, 1908, 1974, 1976 })
            {
                scene.Audio(id, id.ToString());
            }

            // Only 1907 is started here, so it is the one sound that Playing lists from the start.
            scene[1907].GetComponent<AudioSource>().Play();
            foreach (int id in new[] { 1985, 1990, 1996 })
            {
                scene.Add<PanelWrapper>(id, id.ToString());
            }

            foreach (int id in new[] { 1629, 1716 })
            {
                // The build callback runs before Spawn, so the TargetIndicator component already
                // exists when Spawner.Spawn runs.
                var indicator = scene.Add<TargetIndicatorWrapper>(id, id.ToString(), build: x => x.AddComponent<TargetIndicator>());
                // The arrow is attached after spawning. TargetIndicator finds its Image lazily on
                // each access, so the late attach still works.
                new GameObject("Arrow").AddComponent<Image>().transform.SetParent(indicator.transform, false);
            }

            foreach (int id in Zones)
            {
                // Every zone hangs under 1617, which must already have been added from Plain.
                scene.Add<CustomZoneWrapper>(id, $"zone {id}", 1617);
            }

            foreach (int id in Pictures)
            {
                scene.Add<VarwinImageWrapper>(id, $"picture {id}", 1874);
            }

            // Each pass adds one quote under 1060 and one achievement under 1667, taking two ids.
            for (int i = 1; i <= quotes; i++)
            {
                scene.Add<VTextWrapper>(next++, $"quote {i}", 1060);
                scene.Add<VTextWrapper>(next++, $"achievement {i}", 1667);
            }

            for (int i = 1; i <= 3; i++)
            {
                scene.Audio(next++, $"labyrinth sound {i}", 1618);
                scene.Audio(next++, $"note {i}", 1828);
                // With no parent position applied, this is a world position: exit 1 sits at (20,
                // 0, 30) and exit 3 at (60, 0, 30).
                scene.Add<Wrapper>(next++, $"exit {i}", 1296).transform.position = new Vector3(20 * i, 0, 30);
                scene.Add<Wrapper>(next++, $"map exit {i}", 1303).transform.position = new Vector3(i, 5, 0);
            }

            scene.Add<SMPropStatue01Wrapper>(next++, "statue");
            scene.Add<PropRug01Wrapper>(next++, "rug");
            scene.Add<PropSmallTable08Wrapper>(next++, "small table");
            scene.Add<PropFlowerPot01Wrapper>(next++, "flower pot");
            scene.Add<WindowWrapper>(next++, "window");
            scene.Add<PropBigClockWrapper>(next++, "clock");
            scene.Add<PropPlant03Wrapper>(next++, "plant");
            scene.Add<PropSingleBedYellowWrapper>(next++, "bed");
            // next is not advanced here, so the door takes the last generated id.
            scene.Add<Door02Wrapper>(next, "door");
            foreach (int id in Hidden)
            {
                scene[id].SetActive(false);
            }

            // Records the scene id of the latest load request so that callers can read it from
            // LoadedScene.
            Scene.LoadRequested += sceneId => scene.LoadedScene = sceneId;
            scene.Logic = new GameObject("Logic").AddComponent<LogicOfScene122>();
            // Runs 0.2 s of frames so the logic's start-up runs before Build returns.
            FrameLoop.Run(0.2f);
            return scene;
        }

        public GameObject Named(string name) => _objects.Values.First(x => x.name == name);

        // A touch or use held for the given seconds.
        public void Touch(GameObject target, float hold = 0f)
        {
            Hand.TouchStart(target);
            FrameLoop.Run(hold);
            Hand.TouchEnd(target);
        }

        public void Use(GameObject target, float hold = 0f)
        {
            Hand.UseStart(target);
            FrameLoop.Run(hold);
            Hand.UseEnd(target);
        }

        public void Grab(GameObject target) => Hand.Grab(target);
        public void Drop() => Hand.ForceDropObject();

        // The physics engine's contact of an object with a zone.
        public void Enter(int zone, GameObject entering) => _objects[zone].SendMessage("OnTriggerEnter", entering.GetComponent<Collider>());

        /// <summary>
        /// The == true comparison drops objects with no AudioSource, where the null-conditional
        /// gives null.
        /// </summary>
        public IEnumerable<string> Playing => _objects.Values.Where(x => x.GetComponent<AudioSource>()?.isPlaying == true).Select(x => x.name);

        private GameObject Add<T>(int id, string name, int parent = 0, System.Action<GameObject> build = null) where T : Wrapper
        {
            var gameObject = new GameObject(name);
            // A parent of 0 makes a root object; any other value must be an id that is already
            // stored.
            gameObject.transform.SetParent(parent == 0 ? null : _objects[parent].transform, false);
            build?.Invoke(gameObject);
            Spawn<T>(id, gameObject);
            return gameObject;
        }

        /// <summary>
        /// Each clip is named after its object and holds 10 samples on 1 channel at frequency 1,
        /// not streamed.
        /// </summary>
        private void Audio(int id, string name, int parent = 0) =>
            Add<VarwinAudioWrapper>(id, name, parent, x => x.AddComponent<AudioSource>().clip = AudioClip.Create(name, 10, 1, 1, false));

        private void Spawn<T>(int id, GameObject gameObject) where T : Wrapper
        {
            // A repeated id replaces the earlier entry, and the earlier GameObject stays in the
            // scene but can no longer be reached by id.
            _objects[id] = gameObject;
            Spawner.Spawn<T>(gameObject, id);
        }
    }
}
