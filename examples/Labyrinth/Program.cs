/*
 * Builds the labyrinth scene, records each object's active flag, prints the initial texts and
 * positions, then plays one fixed sequence of touches, uses, zone entries and waits. After each
 * step Report compares every object's active flag with the last record, prints the differences and
 * the playing sounds, and updates the record. The steps share the global clock, so later waits are
 * measured from Time.time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Varwin;
using Varwin.Core.Behaviours.ConstructorLib;
using Varwin.Types;
using Varwin.Types.VText_176c93d4d27b4f769e31f784b49afb30;

namespace LabyrinthExample
{
    // Plays one walk through scene 122 and prints what its logic did after each step.
    public static class Program
    {
        private static LabyrinthScene _scene;
        /// <summary>
        /// Holds each object's activeSelf as it was at the previous report. Build adds every object
        /// before this is filled, so every object has a key.
        /// </summary>
        private static Dictionary<GameObject, bool> _shown;

        public static void Main()
        {
            _scene = LabyrinthScene.Build();
            _shown = _scene.Objects.ToDictionary(x => x, x => x.activeSelf);
            Console.WriteLine($"quotes: {string.Join(" | ", _scene.Children(1060).Select(Text))}");
            Console.WriteLine($"achievements: {string.Join(" | ", _scene.Children(1667).Select(Text))}, shown {_scene.Children(1667).Count(x => x.activeSelf)}");
            Console.WriteLine($"1284 teleported to the exit at {_scene[1284].transform.position}, label 1795: {_scene[1795].GetComponent<LabelBehaviour>().Text}");
            Report("start");

            _scene.Touch(_scene[1053]);
            FrameLoop.Run(3.1f);
            Report("start object 1053 touched, 3 s");
            _scene.Enter(1535, _scene.Player);
            FrameLoop.Step();
            Report("zone 1535 entered by the player");
            _scene.Touch(_scene.Named("quote 1"));
            _scene.Touch(_scene.Named("quote 3"));
            FrameLoop.Step();
            Report("quotes 1 and 3 touched");
            _scene.Use(_scene[1865]);
            FrameLoop.Step();
            // Only the first line of the panel text is printed.
            Report($"picture 1865 used, panel 1996: \"{Panel(1996).Split('\n')[0]}\"");
            // Advances to 56 s on the clock instead of waiting a fixed time; if Time.time is 3.5,
            // this runs 52.5 s.
            FrameLoop.Run(56f - Time.time);
            Report("timer at 52");
            FrameLoop.Run(8f);
            Report("timer at 60");
            _scene.Use(_scene[1532]);
            FrameLoop.Step();
            Report("door 1532 used");
            Console.WriteLine($"panel 1985: {Panel(1985)}");
            Console.WriteLine($"panel 1990: {Panel(1990)}");
            Console.WriteLine($"player at {_scene.Player.transform.position}");
        }

        /// <summary>
        /// Newlines are replaced so a multi-line text stays on one printed line.
        /// </summary>
        private static string Text(GameObject text) => ((VTextWrapper)text.GetWrapper()).Text.Replace('\n', ' ');
        private static string Panel(int id) => ((PanelWrapper)_scene.Wrapper(id)).PanelText;

        // What was shown and hidden since the last report, and the sounds playing.
        private static void Report(string step)
        {
            // Only objects whose flag differs from the record are listed, and the next line writes
            // their new flags back so the next report shows only newer changes.
            var changed = _scene.Objects.Where(x => x.activeSelf != _shown[x]).ToList();
            changed.ForEach(x => _shown[x] = x.activeSelf);
            Console.WriteLine($"[{Time.time:F1} s] {step}: shown [{string.Join(", ", changed.Where(x => x.activeSelf).Select(x => x.name))}]" +
                $" hidden [{string.Join(", ", changed.Where(x => !x.activeSelf).Select(x => x.name))}] playing [{string.Join(", ", _scene.Playing)}]");
        }
    }
}
