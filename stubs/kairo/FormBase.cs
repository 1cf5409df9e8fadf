// Replacement for kairo.unity.form.FormBase: the base of every screen and dialog on the FormManager stack.
namespace kairo.unity.form {
using System.Collections.Generic;
using kairo.unity.surface;
using kairo.unity.surface.view;
using kairo.unity.ui;

public class FormBase {
    private readonly int id_;
    private readonly Dictionary<int, int> touchValues_ = new Dictionary<int, int>();

    public GameView view_ = new GameView();
    public int draw_;

    public FormBase(int id) { id_ = id; }

    public int GetId() { return id_; }

    public virtual bool Init() { return true; }
    public virtual bool Update() { return true; }
    public virtual bool Resume() { return true; }
    public virtual bool Finish() { return true; }
    public virtual void Draw(Graphics g) { draw_++; }
    public virtual bool OnTouchEvent(TouchEvent e) { return true; }

    public virtual int GetTouchValue(int type, int index) {
        int v;
        return touchValues_.TryGetValue(type, out v) ? v : 0;
    }

    public virtual void SetTouchValue(int type, int value) { touchValues_[type] = value; }

    public void SetSoftLabel(string l1, string r1, string l2, string r2) { Canvas.GetInstance().SetSoftLabel(l1, r1); }

    public bool Push(FormBase form) { return FormManager.GetInstance().Push(form); }

    public int GetGameWidth() { return view_.GetGameWidth(); }
    public int GetGameHeight() { return view_.GetGameHeight(); }

    public void Close() { FormManager.GetInstance().Remove(this); }
}

}
