// The player's input as the host applies it: taps, holds and drags on the active object of a name,
// and what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>The named active object, if a press can reach it (not hidden at scale 0, and its
    /// graphic catching input).</summary>
    static GameObject Target(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) { Debug.Log("no active object " + name); return null; }
        var graphic = go.GetComponent<Graphic>();
        if (go.transform.lossyScale.x == 0 || (graphic != null && !graphic.raycastTarget)) { Debug.Log(name + " catches no input"); return null; }
        return go;
    }

    public static bool Down(string name)
    {
        var go = Target(name);
        if (go == null) return false;
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData());
        return true;
    }

    public static void Up(string name)
    {
        var go = GameObject.Find(name);
        if (go == null) return;
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData());
    }

    /// <summary>Pointer down, up and click, then the Button's press or the Toggle's flip; an exception
    /// from the press or flip is reported as the engine reports a script's, and the game goes on.</summary>
    public static void Tap(string name)
    {
        if (!Down(name)) return;
        Up(name);
        var go = GameObject.Find(name);
        if (go == null) return;
        foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        try
        {
            if (button != null && button.interactable) button.onClick.Invoke();
            else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
            else if (button != null || toggle != null) Debug.Log(name + " is locked");
        }
        catch (Exception e) { Engine.Report(e, go, name); }
    }

    public static void Drag(string name, float dx, float dy)
    {
        var go = Target(name);
        if (go == null) return;
        foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(new PointerEventData { delta = new Vector2(dx, dy) });
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    /// <summary>Each active Text with its path and text, and each active Button and whether it can be tapped.</summary>
    public static string Show()
    {
        var s = new StringBuilder("[" + Engine.ActiveScene + "]\n");
        foreach (var go in Engine.Objects().Where(g => g.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            if (text != null) s.Append("text   ").Append(Path(go.transform)).Append(": ").AppendLine(text.text);
            var button = go.GetComponent<Button>();
            if (button != null)
                s.Append("button ").Append(Path(go.transform)).Append(": ")
                 .AppendLine(go.transform.lossyScale.x == 0 ? "hidden" : button.interactable ? "tappable" : "locked");
        }
        return s.ToString();
    }
}
