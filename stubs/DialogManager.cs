// Stand-in for the native dialog plugin's DialogManager: it reports each dialog with its buttons and holds
// it until the host presses one, then calls the callback (Yes → true, No → false, Close → true).
using System;
using System.Collections.Generic;
using UnityEngine;

public class DialogManager
{
	private static DialogManager instance;
	public static DialogManager Instance { get { return instance ?? (instance = new DialogManager()); } }

	private string yes = "Yes", no = "No", close = "Close";

	internal class Dialog
	{
		internal string text;
		internal bool select;
		internal Action<bool> answer;
	}
	internal readonly List<Dialog> open = new List<Dialog>();

	public void SetLabel(string yes, string no, string close)
	{
		this.yes = yes;
		this.no = no;
		this.close = close;
	}

	public void ShowSelectDialog(string message, Action<bool> del) { Show(new Dialog { text = message + " [" + yes + "/" + no + "]", select = true, answer = del }); }

	public void ShowSubmitDialog(string message, Action<bool> del) { Show(new Dialog { text = message + " [" + close + "]", answer = del }); }

	private void Show(Dialog d)
	{
		open.Add(d);
		EngineHost.Report("dialog: " + d.text);
	}

	internal string Shown { get { return open.Count > 0 ? open[0].text : null; } }

	internal bool Press(string button)
	{
		if (open.Count == 0) return false;
		Dialog d = open[0];
		bool result;
		if (d.select && button == "yes") result = true;
		else if (d.select && button == "no") result = false;
		else if (!d.select && button == "close") result = true;
		else return false;
		open.RemoveAt(0);
		d.answer?.Invoke(result);
		return true;
	}
}
