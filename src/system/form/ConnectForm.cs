/*
 * Draws one fixed white string at (96, 120) and keeps no state.
 */
using kairo.unity.ui;

namespace system.form
{
	public class ConnectForm
	{
		public static void DrawConnect(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString("通信中", 96, 120);
		}
	}
}
