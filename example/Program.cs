// The host's part of Unity: builds the scene, runs its frames on `wait`, and hands the
// scripts the player's input, read a line at a time from standard input (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Together;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Reads commands from standard input until it ends, echoing each line, running Start on scripts
// not yet started and then handing the words to Run. The culture is made invariant first, so
// float.Parse and Convert read 0.5 with a dot on any machine. Run sets the Input statics, sends
// pointer and drag events to a component of an object found by name, or uses reflection on the
// game's assembly to call methods, set fields and print an object's state. The dragging set lives
// across lines, so an object gets OnBeginDrag only on its first drag before a drop. A failing
// command prints its error and the loop goes on, and Host.Quit destroys the scene at the end.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scene.Build();
HashSet<string> dragging = new HashSet<string>();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Host.RunStarts();
        Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }
    catch (Exception e)
    {
        // Methods run through reflection throw TargetInvocationException, so the inner exception's
        // message is shown when there is one.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
Host.Quit();

void Run(string[] a)
{
    // A blank line splits to no words and does nothing, while a command missing a word throws
    // IndexOutOfRangeException, which the loop catches.
    switch (a.FirstOrDefault())
    {
        case null: break;
        case "wait": Scene.Wait(float.Parse(a[1])); break;
        case "touch": Input.touchCount = int.Parse(a[1]); break;
        case "mouse": Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0); Input.mouseDown = true; break;
        case "orient": Input.deviceOrientation = Enum.Parse<DeviceOrientation>(a[1]); break;
        case "accel": Input.acceleration = new Vector3(0, float.Parse(a[1]), 0); break;
        case "down": Handler<IPointerDownHandler>(a[1])?.OnPointerDown(Pointer(a)); break;
        case "up": Handler<IPointerUpHandler>(a[1])?.OnPointerUp(Pointer(a)); break;
        case "exit": Handler<IPointerExitHandler>(a[1])?.OnPointerExit(Pointer(a)); break;
        case "click": Handler<IPointerClickHandler>(a[1])?.OnPointerClick(Pointer(a)); break;
        case "drag":
            if (dragging.Add(a[1]))
            {
                Handler<IBeginDragHandler>(a[1])?.OnBeginDrag(Pointer(a));
            }
            Handler<IDragHandler>(a[1])?.OnDrag(Pointer(a));
            break;
        case "drop":
            dragging.Remove(a[1]);
            // OnDrop goes to the target in a[2] before OnEndDrag goes to the dragged object in
            // a[1].
            Handler<IDropHandler>(a[2])?.OnDrop(Pointer(a));
            Handler<IEndDragHandler>(a[1])?.OnEndDrag(Pointer(a));
            break;
        case "closead": TGSDK.CloseAd(a[1] == "watched"); break;
        case "call": Call(a[1], a[2], a.Skip(3).ToArray()); break;
        case "set": Set(a[1], a[2], a[3]); break;
        case "show": Show(a[1]); break;
        default: Console.WriteLine("unknown command: " + a[0]); break;
    }
}

// The scene's TYPE component (its instance) or a static class: the public method that takes that many arguments.
void Call(string typeName, string methodName, string[] args)
{
    Type type = typeof(GameManager).Assembly.GetType(typeName);
    // The first public method of that name whose parameters past the given count are all optional
    // is chosen, so "call GameManager IsLastLevel" matches the overload that takes no arguments.
    MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == methodName
        && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.IsOptional));
    if (method == null)
    {
        Console.WriteLine("no method " + typeName + "." + methodName + " taking " + args.Length + " arguments");
        return;
    }
    object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Arg(args[i], p.ParameterType) : p.DefaultValue).ToArray();
    // The target is the type's static instance field; a type without one passes null, which suits
    // static methods.
    object result = method.Invoke(type.GetField("instance")?.GetValue(null), values);
    if (method.ReturnType != typeof(void))
    {
        Console.WriteLine(result);
    }
}

void Set(string typeName, string fieldName, string value)
{
    FieldInfo field = typeof(GameManager).Assembly.GetType(typeName)?.GetField(fieldName);
    if (field == null)
    {
        Console.WriteLine("no field " + typeName + "." + fieldName);
        return;
    }
    field.SetValue(field.DeclaringType.GetField("instance")?.GetValue(null), Arg(value, field.FieldType));
}

object Arg(string value, Type type)
{
    if (type == typeof(Sprite))
    {
        return new Sprite { name = value };
    }
    // Enums parse by member name and everything else goes through Convert.ChangeType, so "3"
    // becomes an int for an int field; a word that cannot be converted throws.
    return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type);
}

GameObject Named(string name)
{
    GameObject go = Host.Find(name);
    if (go == null)
    {
        Console.WriteLine("no object named " + name);
    }
    return go;
}

T Handler<T>(string name)
{
    GameObject go = Named(name);
    // A missing object yields default, which is null for these interfaces, so the ?. at each call
    // site skips the event.
    return go == null ? default : go.GetComponent<T>();
}

PointerEventData Pointer(string[] a)
{
    Vector2 position = a.Length > 3 ? new Vector2(float.Parse(a[2]), float.Parse(a[3])) : Vector2.zero;
    return new PointerEventData { position = position, pointerDrag = Host.Find(a[1]) };
}

void Show(string name)
{
    GameObject go = Named(name);
    if (go == null)
    {
        return;
    }
    Transform t = go.transform;
    IEnumerable<string> children = Enumerable.Range(0, t.childCount).Select(t.GetChild)
        .Select(c => c.gameObject.name + (c.gameObject.activeSelf ? "" : " (inactive)") + " at " + c.localPosition);
    string state = name + ": active " + go.activeSelf + ", position " + t.position + ", rotation " + t.rotation.eulerAngles
        + ", children [" + string.Join(", ", children) + "]";
    // The object itself is checked before its children, so a Text on the object wins over one on a
    // child.
    Text text = t.GetComponentInChildren<Text>();
    if (text != null)
    {
        state += ", text \"" + text.text + "\"";
    }
    Animator anim = go.GetComponent<Animator>();
    if (anim != null)
    {
        state += ", animator " + string.Join(" ", anim.bools.Select(b => b.Key + "=" + b.Value));
    }
    Console.WriteLine(state);
}
