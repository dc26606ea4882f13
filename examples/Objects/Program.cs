/*
 * Runs four independent demos in order, each building GameObjects by hand and binding them to
 * Varwin wrappers through Spawner.Spawn with a fixed id. The wrappers are then read or set as
 * Blockly logic would, and FrameLoop runs the frames between steps. The results are printed to the
 * console.
 */
using System;
using System.Linq;
using HierarchyTool;
using SplinePathLibrary;
using UnityEngine;
using Varwin;
using Varwin.Public;
using Varwin.Types.Door02_f5c7a7a7c9d04777bf4fa2bab4dcbca1;
using Varwin.Types.Head_d3ba93e9c0bb4474b82c28920f64a617;
using Varwin.Types.LabyrinthMind_930e729c29764b999c6c2a3491633a18;
using Varwin.Types.SKHumanoidBot_18f3e676d54141b0919f5795d6513bb4;
using Varwin.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be;
using Varwin.Types.Window_c7310d9d21e74527b98dbbbb31e942f6;

namespace ObjectsExample
{
    // Plays the host's part: builds Varwin objects and calls their wrappers' constructors, then drives
    // them through their wrappers as Blockly logic does, printing what happens.
    public static class Program
    {
        public static void Main()
        {
            Hierarchy();
            Bot();
            SplinePath();
            Icon();
        }

        /// <summary>
        /// The parent is set with worldPositionStays false, and then the position is assigned in
        /// world space, so it holds under any parent.
        /// </summary>
        private static GameObject Built(string name, Vector3 position = default, Transform parent = null)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent, false);
            gameObject.transform.position = position;
            return gameObject;
        }

        private static string Names(System.Collections.Generic.IEnumerable<Wrapper> wrappers) =>
            string.Join(", ", wrappers.Select(x => x.GetName()));

        private static void Hierarchy()
        {
            var mind = Built("Mind");
            mind.AddComponent<LabyrinthMind>();
            // The returned wrapper is typed by the type argument, and the integer is the object's
            // id.
            var room = Spawner.Spawn<LabyrinthMindWrapper>(mind, 1);
            // Head and Window are built under Mind's transform while Door stays at the root, which
            // gives GetChildren and GetParent something to find.
            var head = Built("Head", parent: mind.transform);
            head.AddComponent<Head>();
            var headWrapper = Spawner.Spawn<HeadWrapper>(head, 2);
            var window = Spawner.Spawn<WindowWrapper>(Built("Window", parent: mind.transform), 3);
            var door = Spawner.Spawn<Door02Wrapper>(Built("Door"), 4);
            Console.WriteLine($"wrappers bind: {room.LabyrinthMind_0.name}, {headWrapper.Head_0.name}, {window.VarwinObject_0.name}, {door.VarwinObject_0.name}");
            Console.WriteLine($"children of Mind: {Names(WrapperFinderUtility.GetChildren(room))}");
            Console.WriteLine($"parent of Head: {WrapperFinderUtility.GetParent(headWrapper).GetName()}");
            Console.WriteLine($"wrapper named Door: {WrapperFinderUtility.GetWrapperByName("Door")?.GetType().Name}");
        }

        private static void Bot()
        {
            var built = Built("Bot");
            built.AddComponent<SKHumanoidBot>();
            var bot = Spawner.Spawn<SKHumanoidBotWrapper>(built, 5);
            // SKHumanoidBot.Update moves Forward times deltaTime each frame, so a Forward of 1
            // over 2 s carries the bot about 2 m along its forward axis.
            bot.Forward = 1;
            FrameLoop.Run(2f);
            Console.WriteLine($"bot: forward {bot.Forward} for 2 s, at {built.transform.position}");
            bot.Forward = 0;
            // At 45 degrees a second for 2 s, the bot turns about 90° about its up axis.
            bot.Rotation = 45.0;
            FrameLoop.Run(2f);
            Console.WriteLine($"bot: rotation {bot.Rotation} for 2 s, facing {built.transform.rotation.eulerAngles.y:F0}°");
            bot.Rotation = 0;
            bot.Jump();
            // With a jump speed of 4 and gravity of 9.81, the height is 4t − 4.905t², about 0.82 m
            // at 0.4 s. Discrete frames shift this slightly.
            FrameLoop.Run(0.4f);
            Console.WriteLine($"bot: jumping, {built.transform.position.y:F2} m up");
            // The flight lasts about 2 × 4 / 9.81 ≈ 0.82 s, so by 1.4 s the bot is back at height
            // 0 and Jumping is false again.
            FrameLoop.Run(1f);
            Console.WriteLine($"bot: landed at {built.transform.position.y:F2} m, jumping {bot.HumanoidBotRef.Jumping}");
        }

        private static void SplinePath()
        {
            // The corners of a 5 m square on the ground plane, visited in order.
            var corners = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 5), new Vector3(5, 0, 5), new Vector3(5, 0, 0) };
            var points = corners.Select((position, i) =>
            {
                var built = Built("PathPoint" + i, position);
                built.AddComponent<SplinePathPoint>();
                var shared = built.AddComponent<SplinePathPointSharedBehaviour>();
                // The component is registered under the same name as the wrapper member read on
                // the next line.
                built.AddComponent<VarwinObjectDescriptor>().Components.Add(new ComponentReference { Name = "SplinePathTargetTransform_0", Component = shared });
                return Spawner.Spawn<SplinePathPointWrapper>(built, 10 + i).SplinePathTargetTransform_0;
            }).ToList();
            var path = Built("Path").AddComponent<SplinePathContainer>();
            path.BuildByPoints(points, false);
            var mover = Built("Mover").AddComponent<SplineMotionBehaviour>();
            mover.PathContainer = path;
            // The move runs as a coroutine on the mover, so it advances only while FrameLoop runs
            // frames.
            mover.StartCoroutine(mover.MoveForTime(2f, false));
            Console.WriteLine($"path through 4 SplinePathPoint objects: {path.Length:F2} m");
            FrameLoop.Run(1f);
            Console.WriteLine($"mover after 1 s: {mover.transform.position}");
            // Here 1.1 s is used instead of 1 s, so the total time passes the 2 s given to
            // MoveForTime.
            FrameLoop.Run(1.1f);
            Console.WriteLine($"mover after 2 s: {mover.transform.position}, moving {mover.IsMoving}");
        }

        private static void Icon()
        {
            var icon = Built("Icon");
            icon.AddComponent<InvisibleIcon>();
            // The Unity bool check on icon turns false once the GameObject is destroyed, which the
            // two checks at 0.05 s and 0.11 s compare.
            FrameLoop.Run(0.05f);
            Console.WriteLine($"icon after 0.05 s: {(icon ? "there" : "gone")}");
            FrameLoop.Run(0.06f);
            Console.WriteLine($"icon after 0.11 s: {(icon ? "there" : "gone")}");
        }
    }
}
