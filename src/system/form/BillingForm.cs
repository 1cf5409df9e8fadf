/*
 * A purchase dialog drawn as a white box holding the item's name and a status line. On select,
 * Update asks MyBilling to buy item_ and replaces the status line with the outcome, and the dialog
 * stays open afterwards.
 */
using kairo.unity.form;
using kairo.unity.ui;
using system.billing;

namespace system.form
{
	// 購入フォーム。決定で購入、ソフトキーで閉じる。
	public class BillingForm : FormBase
	{
		/// <summary>
		/// Must be set before the first Draw, which reads its name every frame.
		/// </summary>
		public MyBilling.Item item_;

		private string message_ = "購入しますか？";

		public BillingForm(int type) : base(6)
		{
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
			// The soft keys are checked first, so if select pulses in the same frame, the dialog
			// closes without buying.
			if (canvas.CheckKeyPulse(Canvas.KEY_SOFT1) || canvas.CheckKeyPulse(Canvas.KEY_SOFT2))
			{
				Close();
			}
			else if (canvas.CheckKeyPulse(Canvas.KEY_SELECT))
			{
				message_ = MyBilling.GetInstance().Purchase(item_) ? "購入しました" : "購入できませんでした";
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(16, 80, 208, 80);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.DrawString(item_.name_, 24, 90);
			g.DrawString(message_, 24, 130);
		}
	}
}
