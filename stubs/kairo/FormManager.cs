// Replacement for kairo.unity.ui.FormManager's form stack: the top form updates, all forms draw bottom to top.
namespace kairo.unity.ui {
using System.Collections.Generic;
using kairo.unity.form;

public class FormManager {
    private static readonly FormManager instance_ = new FormManager();
    private readonly List<FormBase> forms_ = new List<FormBase>();

    public Graphics LastGraphics { get; private set; }

    public static FormManager GetInstance() { return instance_; }

    public bool Push(FormBase form) {
        lock (forms_) {
            form.Init();
            forms_.Add(form);
        }
        return true;
    }

    public bool ChangeCurrentForm(FormBase form) {
        lock (forms_) {
            if (forms_.Count == 0) {
                return Push(form);
            }
            forms_[forms_.Count - 1].Finish();
            forms_[forms_.Count - 1] = form;
            form.Init();
        }
        return true;
    }

    public void Remove(FormBase form) {
        lock (forms_) {
            int i = forms_.IndexOf(form);
            if (i < 0) {
                return;
            }
            form.Finish();
            forms_.RemoveAt(i);
            if (i == forms_.Count && i > 0) {
                forms_[i - 1].Resume();
            }
        }
    }

    public bool RemoveAllForms() {
        lock (forms_) {
            List<FormBase> all = GetForms();
            forms_.Clear();
            for (int i = all.Count - 1; i >= 0; i--) {
                all[i].Finish();
            }
        }
        return true;
    }

    public FormBase GetTopForm() {
        lock (forms_) {
            return forms_.Count == 0 ? null : forms_[forms_.Count - 1];
        }
    }

    // Bottom to top.
    public List<FormBase> GetForms() {
        lock (forms_) {
            return new List<FormBase>(forms_);
        }
    }

    public void UpdateTop() {
        lock (forms_) {
            GetTopForm()?.Update();
        }
    }

    public void DrawAllForms() {
        lock (forms_) {
            var g = new Graphics();
            foreach (FormBase f in GetForms()) {
                f.Draw(g);
            }
            LastGraphics = g;
        }
    }

    public bool IsCapturing() { return false; }
}

}
