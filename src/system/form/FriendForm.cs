/*
 * A friend dialog with two modes chosen by the constructor's type. Select mode lists the server's
 * friend names with a cursor. Any other type shows name_ alone. result_ gives the caller the
 * chosen row, or -1 when cancelled with a soft key.
 */
using kairo.unity.form;
using kairo.unity.net;
using kairo.unity.ui;

namespace system.form
{
	// フレンドフォーム。type 16 = 送信先選択、それ以外 = name_ のフレンドを表示。
	public class FriendForm : FormBase
	{
		public const int TYPE_SELECT = 16;

		public int type_;
		public int result_ = -1;
		public string name_;

		private string[] names_;
		private int sel_;

		public FriendForm(int type) : base(5)
		{
			type_ = type;
		}

		public override bool Init()
		{
			base.Init();
			// names_ is fixed here, and in display mode it holds only name_, so name_ must be
			// assigned before Init runs.
			names_ = type_ == TYPE_SELECT ? FriendServer.GetInstance().GetFriendNames() : new[] { name_ };
			Canvas.GetInstance().DecideKeyState();
			return true;
		}

		public override bool Update()
		{
			Canvas canvas = Canvas.GetInstance();
			if (type_ == TYPE_SELECT)
			{
				if (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) || canvas.CheckKeyPulse(Canvas.KEY_SOFT2))
				{
					result_ = -1;
					Close();
					return true;
				}
				if (canvas.CheckKeyRepeat(Canvas.KEY_UP))
				{
					// Adding Length before the modulo keeps the index non-negative: with 3 names,
					// up from 0 gives (0 - 1 + 3) % 3 = 2. An empty list makes this throw
					// DivideByZeroException.
					sel_ = (sel_ - 1 + names_.Length) % names_.Length;
				}
				if (canvas.CheckKeyRepeat(Canvas.KEY_DOWN))
				{
					sel_ = (sel_ + 1) % names_.Length;
				}
			}
			// In display mode the soft keys are never checked, so only select closes the dialog,
			// and it leaves result_ at 0.
			if (canvas.CheckKeyPulse(Canvas.KEY_SELECT))
			{
				result_ = sel_;
				Close();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(16, 40, 208, 160);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.DrawString(type_ == TYPE_SELECT ? "フレンドを選んでください" : "フレンド", 24, 48);
			for (int i = 0; i < names_.Length; i++)
			{
				// The blank mark on unselected rows keeps the names aligned with the selected one.
				// Rows are 16 apart from y 72, so row 3 sits at y 120.
				string mark = type_ != TYPE_SELECT ? "" : i == sel_ ? ">" : " ";
				g.DrawString(mark + names_[i], 32, 72 + 16 * i);
			}
		}
	}
}
