// Stand-in for the engine's frame loop: reads commands, runs frames (keys, top form update, draw all), prints what they show.
namespace kairo.unity {
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using java.lang;
using kairo.unity.form;
using kairo.unity.sound;
using kairo.unity.surface;
using kairo.unity.surface.view;
using kairo.unity.ui;

public class Host {
    private static readonly List<string> records_ = new List<string>();
    private static readonly Dictionary<string, int> keys_ = new Dictionary<string, int> {
        { "select", Canvas.KEY_SELECT }, { "up", Canvas.KEY_UP }, { "down", Canvas.KEY_DOWN },
        { "pound", Canvas.KEY_POUND }, { "soft1", Canvas.KEY_SOFT1 }, { "soft2", Canvas.KEY_SOFT2 },
    };

    public bool ended_;

    public static void Run(FormBase boot) {
        var host = new Host(boot);
        // The engine runs its first frame at launch, before any input.
        host.Frames(0, 1);
        string line;
        while (!host.ended_ && (line = Console.ReadLine()) != null) {
            if (line.Trim().Length > 0) {
                Console.Write(host.Execute(line));
            }
        }
    }

    // A fresh engine: no forms, no keys, no BGM, nothing recorded; then the boot form.
    public Host(FormBase boot) {
        FormManager.GetInstance().RemoveAllForms();
        Canvas.GetInstance().SetKeys(0);
        SoundPlayer.GetInstance().bgm_ = -1;
        lock (records_) {
            records_.Clear();
        }
        FormManager.GetInstance().ChangeCurrentForm(boot);
    }

    // Stand-ins note what a player would see or hear outside the screen.
    public static void Record(string line) {
        lock (records_) {
            records_.Add(line);
        }
    }

    public string Execute(string command) {
        string[] a = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch (a[0]) {
            case "frames":
                Frames(0, int.Parse(a[1]));
                break;
            case "key":
                Frames(keys_[a[1]], 1);
                Frames(0, 1);
                break;
            case "hold":
                Frames(keys_[a[1]], int.Parse(a[2]));
                Frames(0, 1);
                break;
            case "touch":
                int type = int.Parse(a[3]);
                GameView.NoteTouch(int.Parse(a[1]), type);
                var e = new TouchEvent { type = type, component = new TouchComponent { id = int.Parse(a[1]), value = int.Parse(a[2]) } };
                FormManager.GetInstance().GetTopForm()?.OnTouchEvent(e);
                Frames(0, 1);
                break;
            case "wait":
                int ms = int.Parse(a[1]);
                if (JThread.JoinAll(0)) {
                    Thread.Sleep(ms);
                } else {
                    JThread.JoinAll(ms);
                }
                break;
            case "quit":
                ended_ = true;
                break;
            default:
                return "error: unknown command " + a[0] + "\n";
            }
        } catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is IndexOutOfRangeException || ex is KeyNotFoundException) {
            return "error: bad command " + command + "\n";
        }
        return Report();
    }

    private void Frames(int keys, int n) {
        FormManager fm = FormManager.GetInstance();
        for (int i = 0; i < n && fm.GetTopForm() != null; i++) {
            Canvas.GetInstance().SetKeys(keys);
            fm.UpdateTop();
            fm.DrawAllForms();
        }
    }

    private string Report() {
        FormManager fm = FormManager.GetInstance();
        var names = new List<string>();
        foreach (FormBase f in fm.GetForms()) {
            names.Add(f.GetType().Name);
        }
        // A background thread may empty the stack before it pushes its own form.
        ended_ |= names.Count == 0 && JThread.JoinAll(0);
        var sb = new StringBuilder(("forms: " + string.Join(" > ", names)).TrimEnd()).Append('\n');
        if (fm.LastGraphics != null) {
            foreach (string t in fm.LastGraphics.texts_) {
                sb.Append("text ").Append(t).Append('\n');
            }
        }
        lock (records_) {
            foreach (string r in records_) {
                sb.Append(r).Append('\n');
            }
            records_.Clear();
        }
        return sb.ToString();
    }
}

}
