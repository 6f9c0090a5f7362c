// Stand-in for the native dialog plug-in: the question is printed with its two answers and one
// line of standard input answers it; the Yes label (any case) is true, anything else false.
using System;

public class DialogManager
{
	public static readonly DialogManager Instance = new DialogManager();

	string m_yes = "Yes", m_no = "No";

	public void SetLabel(string yes, string no, string close)
	{
		m_yes = yes;
		m_no = no;
	}

	public void ShowSelectDialog(string message, Action<bool> callback)
	{
		Console.WriteLine("[dialog] " + message + " (" + m_yes + "/" + m_no + ")");
		string answer = Console.ReadLine();
		callback(string.Equals((answer ?? "").Trim(), m_yes, StringComparison.OrdinalIgnoreCase));
	}
}
