// Plays the game from typed commands: loads the Logo scene, steps frames and passes the player's
// taps, drags and keys on to the game, one command a line (see README).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public const float FrameTime = 0.02f;
    static readonly string[] s_StageStates = { "Normal", "Highlighted", "Disabled" };

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene("Logo");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        if (words[0] == "wait" && words.Length == 2)
            Wait(Number(words[1]));
        else if (words[0] == "tap" && words.Length == 2)
            Tap(words[1]);
        else if (words[0] == "drag" && (words.Length == 2 || words.Length == 4))
            Drag(words);
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            Input.PressKey(key);
            Engine.Step(FrameTime);
        }
        else if (words[0] == "show")
            Show();
        else
            Console.WriteLine("unknown command: " + line.Trim());
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
        {
            Engine.Step(FrameTime);
        }
    }

    static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target?.GetComponent<Button>();
        Toggle toggle = target?.GetComponent<Toggle>();
        if (button == null && toggle == null)
        {
            Console.WriteLine(name + " is not on screen");
            return;
        }
        EventSystem.current?.SetSelectedGameObject(target);
        if (toggle != null)
            toggle.isOn = !toggle.isOn;
        else
            button.onClick.Invoke();
    }

    // Presses on the piece, moves it to its spot or to world X Y, and lets go, a frame each.
    static void Drag(string[] words)
    {
        JigsawPiece piece = GameObject.Find(words[1])?.GetComponent<JigsawPiece>();
        if (piece == null)
        {
            Console.WriteLine(words[1] + " is not on screen");
            return;
        }
        Vector3 target = words.Length == 4 ? new Vector3(Number(words[2]), Number(words[3]), 0) : piece.CorrectPosition;
        Input.mousePosition = Camera.main.WorldToScreenPoint(piece.transform.position);
        Input.PressMouse();
        Engine.Step(FrameTime);
        Input.mousePosition = Camera.main.WorldToScreenPoint(target);
        Engine.Step(FrameTime);
        Input.ReleaseMouse();
        Engine.Step(FrameTime);
    }

    static void Show()
    {
        PanelManager panels = Singleton<PanelManager>.Instance;
        if (panels != null)
            Console.WriteLine("panel: " + panels.m_PanelStack.Peek());
        foreach (Text text in Object.FindObjectsOfType(typeof(Text)))
            Console.WriteLine("text: " + text.text.Replace("\t", " "));
        foreach (MapButton stage in Object.FindObjectsOfType(typeof(MapButton)))
            Console.WriteLine("button: " + stage.gameObject.name + " " + Array.Find(s_StageStates, stage.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName));
        if (CrossPromotion.Instance != null)
        {
            Sprite picture = CrossPromotion.Instance.transform.Find(CrossPromotion.Instance.targetObject).GetComponent<Image>().sprite;
            Console.WriteLine("promo: " + (CrossPromotion.Instance.transform.Find("Canvas").gameObject.activeSelf ? "shown" : "hidden") + (picture != null ? ", picture " + picture.name : ""));
        }
        foreach (JigsawPiece piece in Object.FindObjectsOfType(typeof(JigsawPiece)))
            Console.WriteLine("piece: " + piece.gameObject.name + " at " + piece.transform.position + (piece.Placed ? " placed" : " loose"));
        GameManager game = (GameManager)Object.FindObjectOfType(typeof(GameManager));
        if (game != null)
        {
            foreach (GameObject dino in game.dino)
                if (dino.activeSelf)
                    Console.WriteLine("dino: " + dino.name + " scale " + dino.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
            if (source.isPlaying)
                Console.WriteLine("sound: " + source.gameObject.name + " plays " + source.clip.name + (source.mute ? " (muted)" : ""));
        if (game != null)
            Console.WriteLine("state: " + GameGlobalVar.gameState + ", level " + GameGlobalVar.PlayingLevel + ", timer " + game.timer.ToString("0.0", CultureInfo.InvariantCulture));
    }
}
