// Plays Unity's part for the scripts in src/: builds what the scene would hold and runs frames of
// the engine stand-in in stubs/ from commands typed one a line. It is a host, not part of the game.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Assets.Scripts;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The scene that the scripts expect, and the typed commands that drive its frames.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Every frame the host runs lasts 0.02 seconds, so wait N runs N / 0.02 frames: wait 1
        /// runs 50.
        /// </summary>
        public const float FrameLength = 0.02f;

        public readonly GameObject Map = new GameObject("Map");
        public readonly GameObject CameraObject = new GameObject("Main Camera");
        public readonly GameObject Hud = new GameObject("HUD");
        public readonly DisplayManager Display;

        /// <summary>
        /// Adding a component to a live, active object wakes it at once, so DisplayManager gets
        /// Awake and OnEnable before the fields below are set; its Start comes in the frame at the
        /// end, by which time they are.
        /// </summary>
        public Host()
        {
            // Start goes out in the order objects were made and then of their components, so
            // MapManager starts before TownBlockUpdater, the camera scripts and DisplayManager.
            Map.AddComponent<MapManager>();
            Map.AddComponent<TownBlockUpdater>();
            CameraObject.AddComponent<Camera>();
            CameraObject.AddComponent<CameraMovement>();
            CameraObject.AddComponent<CameraBoundsDisplay>();
            Display = Hud.AddComponent<DisplayManager>();
            Display.InstructionPanel = new GameObject("InstructionPanel");
            Display.InstructionPanel.transform.SetParent(Hud.transform);
            Display.ResCount = Part<TextMeshProUGUI>("ResCount");
            Display.ComCount = Part<TextMeshProUGUI>("ComCount");
            Display.IndCount = Part<TextMeshProUGUI>("IndCount");
            Display.ParkCount = Part<TextMeshProUGUI>("ParkCount");
            Display.ResImg = Part<Image>("ResImg");
            Display.ComImg = Part<Image>("ComImg");
            Display.IndImg = Part<Image>("IndImg");
            Display.ParkImg = Part<Image>("ParkImg");
            // This frame sends every Start and one Update before the host is described or driven.
            Engine.RunFrame(FrameLength);
        }

        public static void Main()
        {
            var host = new Host();
            Console.Write(host.Describe());
            string line;
            // Testing the flag before reading ends the loop right after the frame in which a
            // script quits, without waiting for another line.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                if (host.Run(line))
                    Console.Write(host.Describe());
            }
        }

        /// <summary>
        /// Runs the frames of one typed command; anything unknown gets a complaint and no frame.
        /// </summary>
        public bool Run(string command)
        {
            // Dropping empty entries lets extra spaces pass and turns a blank line into no words,
            // which falls to the complaint.
            var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A key name must match a KeyCode name exactly and is down only in this one frame;
            // scroll and wait numbers use a dot as decimal mark, and click needs both coordinates
            // from 0 to 19.
            if (words.Length == 1 && Enum.GetNames(typeof(KeyCode)).Contains(words[0]))
                Engine.RunFrame(FrameLength, new[] { Enum.Parse<KeyCode>(words[0]) });
            else if (words.Length == 2 && words[0] == "scroll" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var turn))
                Engine.RunFrame(FrameLength, scroll: turn);
            else if (words.Length == 3 && words[0] == "click" && int.TryParse(words[1], out var x) && int.TryParse(words[2], out var y)
                && x >= 0 && x < 20 && y >= 0 && y < 20)
                Engine.RunFrame(FrameLength, clicked: MapManager.Instance.TownBlocks[x, y].gameObject);
            else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
            {
                // Rounding gives the nearest frame count, as wait 0.1 gives 5 frames, and zero or
                // a negative time runs none yet still counts as run.
                var frames = Math.Round(seconds / FrameLength);
                for (var frame = 0; frame < frames; frame++)
                    Engine.RunFrame(FrameLength);
            }
            else
            {
                // Returning false keeps Main from redrawing, since no frame ran.
                Console.WriteLine($"Unknown command '{command}': type a key name, scroll N, click X Y or wait N.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// What the screen would show: the HUD, the camera and the map, row y = 0 first.
        /// </summary>
        public string Describe()
        {
            var borders = new[] { ("Residential", Display.ResImg), ("Commercial", Display.ComImg), ("Industrial", Display.IndImg), ("Park", Display.ParkImg) };
            // Only the first border with nonzero alpha is named, in the order above, and with none
            // lit it reads none.
            var lit = borders.Where(b => b.Item2.color.a > 0).Select(b => b.Item1).FirstOrDefault() ?? "none";
            var camera = CameraObject.transform.position;
            var screen = new StringBuilder();
            screen.AppendLine($"Residential {Display.ResCount.text}  Commercial {Display.ComCount.text}  Industrial {Display.IndCount.text}  Parks {Display.ParkCount.text}");
            screen.AppendLine($"Lit border: {lit}  Help panel: {(Display.InstructionPanel.activeSelf ? "shown" : "hidden")}");
            // Invariant formatting keeps the dot as decimal mark on any machine.
            screen.AppendLine(FormattableString.Invariant($"Camera at ({camera.x:0.00}, {camera.y:0.00}, {camera.z:0.00})  Full screen: {(Screen.fullScreen ? "on" : "off")}"));
            for (var y = 0; y < 20; y++)
                screen.AppendLine(string.Join(" ", Enumerable.Range(0, 20).Select(x => Cell(MapManager.Instance.TownBlocks[x, y]))));
            return screen.ToString();
        }

        /// <summary>
        /// Two characters a cell keep the columns aligned: a level 3 residential block shows R3,
        /// level 1 industry I1, while unused land and parks show no level.
        /// </summary>
        private static string Cell(TownBlock block)
        {
            if (block.BlockType == BlockTypes.Unused)
                return ". ";
            if (block.BlockType == BlockTypes.Park)
                return "P ";
            return $"{block.BlockType.ToString()[0]}{block.BlockLevel}";
        }

        /// <summary>
        /// Parenting under Hud means destroying Hud destroys this part too.
        /// </summary>
        private T Part<T>(string name) where T : Component
        {
            var part = new GameObject(name);
            part.transform.SetParent(Hud.transform);
            return part.AddComponent<T>();
        }
    }
}
