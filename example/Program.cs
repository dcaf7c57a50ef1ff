using System;
using System.Globalization;
using System.Linq;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: loads a scene, then reads commands from standard input and drives
/// frames and pointer input.
/// </summary>
public static class Program
{
    public const int FramesPerSecond = 60;

    public static int Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string scene = args.Length > 0 ? args[0] : "";
        if (scene == "combat")
            CombatScene.Register();
        else if (scene == "dungeon")
            DungeonScene.Register();
        else
        {
            Console.Error.WriteLine("usage: example combat|dungeon, commands on standard input");
            return 2;
        }
        SceneManager.LoadScene(scene == "combat" ? CombatScene.Name : DungeonScene.Name);
        Pass(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line);
            Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            Pass(1);
        }
        return 0;
    }

    static void Execute(string[] words)
    {
        if (words[0] == "click" && words.Length == 2)
            Click(words[1]);
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
            Pass(seconds);
        else if (words[0] == "drag" && words.Length == 3)
            Drag(words[1], words[2]);
        else if (words[0] == "show")
            Show();
        else
            Console.WriteLine("unknown command: " + string.Join(' ', words));
    }

    /// <summary>Lets game time pass, frame by frame.</summary>
    public static void Pass(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * FramesPerSecond); i++)
            Host.Frame(1f / FramesPerSecond);
    }

    /// <summary>A pointer click on the Button of the active object named name.</summary>
    public static bool Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no active button named " + name);
            return false;
        }
        Dispatch(() => button.OnPointerClick(new PointerEventData()));
        return true;
    }

    /// <summary>The EventSystem's part of a drag: begin, drag to the target, drop on it, end.</summary>
    public static bool Drag(string name, string target)
    {
        GameObject dragged = GameObject.Find(name);
        GameObject onto = GameObject.Find(target);
        if (dragged == null || onto == null)
        {
            Console.WriteLine("no active object named " + (dragged == null ? name : target));
            return false;
        }
        var data = new PointerEventData { pointerDrag = dragged };
        Dispatch(() => dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(data));
        Input.mousePosition = onto.transform.position;
        Dispatch(() => dragged.GetComponent<IDragHandler>()?.OnDrag(data));
        Dispatch(() => onto.GetComponent<IDropHandler>()?.OnDrop(data));
        Dispatch(() => dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(data));
        return true;
    }

    static void Dispatch(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>Prints what the screen would hold: each active object and what it shows.</summary>
    public static void Show()
    {
        foreach (GameObject root in Host.Objects.Where(go => go.transform.parent == null))
            Show(root, 0);
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf)
            return;
        string line = new string(' ', depth * 2) + go.name + " " + go.transform.position;
        if (go.transform.localScale != Vector3.one)
            line += " scale:" + go.transform.localScale;
        if (go.GetComponent<Button>() is Button button)
            line += " button:" + (button.interactable ? "on" : "off");
        if (go.GetComponent<Image>() is Image image)
            line += " image:" + (image.sprite != null ? image.sprite.name : "none") + " fill:" + image.fillAmount.ToString("0.00");
        if (go.GetComponent<Text>() is Text text)
            line += " text:\"" + text.text?.Replace("\n", " | ") + "\"";
        if (go.GetComponent<TextMeshPro>() is TextMeshPro tmp)
            line += " text:\"" + tmp.text + "\"";
        if (go.GetComponent<SkeletonRenderer>()?.skeleton is Spine.Skeleton skeleton)
            line += " slots:" + string.Join(",", skeleton.Slots.Select(s => s.Name + "=" + (s.Attachment?.Name ?? "-")));
        if (go.GetComponent<NavMeshAgent>() is NavMeshAgent agent)
            line += agent.isStopped ? " agent:stopped" : " agent:moving";
        string playing = string.Join(",", go.GetComponents<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip.name));
        if (playing.Length > 0)
            line += " playing:" + playing;
        Console.WriteLine(line);
        foreach (Transform child in go.transform)
            Show(child.gameObject, depth + 1);
    }
}
