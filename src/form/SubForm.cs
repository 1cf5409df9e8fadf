/*
 * A dialog whose constructor splits the button string on tabs. Update moves the selection with up
 * and down, wrapping at both ends. Select stores the chosen index in result_ and closes the form.
 * result_ stays -1 until a choice is made.
 */
using kairo.unity.form;
using kairo.unity.ui;

namespace form
{
	// ダイアログ。ボタンはタブ区切り。
	public class SubForm : FormBase
	{
		public int dialogId_;
		public int value1_;
		public int result_ = -1;

		private string text_;
		private string[] buttons_;
		private int sel_;

		public SubForm(string text, string buttons) : base(3)
		{
			text_ = text;
			buttons_ = buttons.Split('\t');
		}

		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, "OK");
		}

		public static SubForm MakeDialog(string text, string buttons)
		{
			return new SubForm(text, buttons);
		}

		public override bool Init()
		{
			base.Init();
			Canvas.GetInstance().DecideKeyState();
			return true;
		}

		public override bool Update()
		{
			Canvas canvas = Canvas.GetInstance();
			if (canvas.CheckKeyRepeat(Canvas.KEY_UP))
			{
				// Adding Length before the modulo keeps the index non-negative: from 0 with three
				// buttons, (0-1+3)%3 = 2.
				sel_ = (sel_ - 1 + buttons_.Length) % buttons_.Length;
			}
			if (canvas.CheckKeyRepeat(Canvas.KEY_DOWN))
			{
				sel_ = (sel_ + 1) % buttons_.Length;
			}
			if (canvas.CheckKeyPulse(Canvas.KEY_SELECT))
			{
				Choose(sel_);
			}
			return true;
		}

		private void Choose(int index)
		{
			result_ = index;
			Close();
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(16, 80, 208, 80);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.DrawString(text_, 24, 90);
			for (int i = 0; i < buttons_.Length; i++)
			{
				// Buttons sit in one row 80 pixels apart, and the selected one gets a '>' prefix.
				g.DrawString((i == sel_ ? ">" : " ") + buttons_[i], 40 + 80 * i, 130);
			}
		}
	}
}
