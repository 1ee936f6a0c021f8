// Stand-in for Unity's UI Text: setting its text writes it to the console, which is its rendering.
namespace UnityEngine.UI
{
	public class Text
	{
		public string name;
		private string m_text = "";

		public string text
		{
			get { return m_text; }
			set
			{
				m_text = value;
				System.Console.WriteLine("[" + name + "] " + value);
			}
		}
	}
}
