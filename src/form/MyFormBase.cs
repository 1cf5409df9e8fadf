/*
 * Form base whose LT helpers pass text through Language.LT for translation. MakeErrorDialog builds
 * a one-button OK dialog from the text.
 */
using kairo.unity.form;
using kairo.unity.util;

namespace form
{
	public class MyFormBase : FormBase
	{
		public MyFormBase(int id) : base(id)
		{
		}

		public string LT(string text)
		{
			return Language.LT(text);
		}

		public string LT(string text, string arg)
		{
			return Language.LT(text, arg);
		}

		public static SubForm MakeErrorDialog(string text, object arg)
		{
			return SubForm.MakeDialog(text);
		}
	}
}
