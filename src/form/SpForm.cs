/*
 * Form with id 4 that draws a red caption over the base frame and closes itself when the select
 * key is pulsed.
 */
using kairo.unity.form;
using kairo.unity.ui;

namespace form
{
	// 隠しフォーム。
	public class SpForm : FormBase
	{
		public SpForm() : base(4)
		{
		}

		public override bool Update()
		{
			if (Canvas.GetInstance().CheckKeyPulse(Canvas.KEY_SELECT))
			{
				Close();
			}
			return true;
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetColor(Graphics.GetColorOfRGB(255, 0, 0));
			g.DrawString("☆ひみつ☆", 20, 20);
		}
	}
}
