// The example host's commands, one a line: it feeds the finger and the gyroscope, steps the frames and reads the screen,
// as the engine would on a phone.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null:
                break;
            case "pref":
                if (int.TryParse(w[2], out int number))
                    PlayerPrefs.SetInt(w[1], number);
                else
                    PlayerPrefs.SetString(w[1], w[2]);
                break;
            case "wait":
                Engine.Run(Number(w[1]));
                break;
            case "aim":
                Transform eye = Camera.main.transform;
                eye.rotation = Quaternion.LookRotation(Find(w[1]).transform.position - eye.position);
                break;
            case "tap":
                Press(At(w[1]), 0f, 0f, 0f);
                break;
            case "hold":
                Press(At(w[1]), 0f, 0f, Number(w[2]));
                break;
            case "drag":
                Press(At(w[1]), Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "tilt":
                float seconds = Number(w[3]);
                Input.gyro.rotationRateUnbiased = new Vector3(Number(w[1]), Number(w[2])) * (MathF.PI / 180f);
                Engine.Run(seconds);
                Input.gyro.rotationRateUnbiased = Vector3.zero;
                break;
            case "focus":
                Engine.Focus();
                break;
            case "look":
                Console.WriteLine(Engine.Look());
                break;
            case "store":
                CRBinding.purchase(0);
                CRBinding.loadStore();
                CRBinding.restore(0);
                break;
            default:
                throw new ArgumentException("unknown command: " + w[0]);
        }
        PlayerPrefs.Save();
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The nearest active object of that name.</summary>
    private static GameObject Find(string name)
    {
        Vector3 eye = Camera.main.transform.position;
        return Engine.Scene.Where(g => g.name == name).OrderBy(g =>
        {
            Vector3 d = g.transform.position - eye;
            return d.x * d.x + d.y * d.y + d.z * d.z;
        }).FirstOrDefault() ?? throw new ArgumentException(name + " is not in the scene");
    }

    /// <summary>A name, or X,Y in pixels.</summary>
    private static Vector2 At(string place)
    {
        string[] xy = place.Split(',');
        return xy.Length == 2 ? new Vector2(Number(xy[0]), Number(xy[1])) : Engine.ScreenPoint(Find(place));
    }

    /// <summary>A finger goes down, moves by dx, dy over the seconds (one frame at least), and lifts.</summary>
    private static void Press(Vector2 from, float dx, float dy, float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
        for (int i = 0; i < frames; i++)
        {
            float part = frames == 1 ? 0f : i / (frames - 1f);
            Engine.Touch(new Vector2(from.x + dx * part, from.y + dy * part));
            Engine.Frame();
        }
        Engine.Touch(null);
        Engine.Frame();
    }
}
