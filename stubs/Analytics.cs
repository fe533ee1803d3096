// Stand-in for the analytics wrapper: it sends nothing and prints each event.
using System;

public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

	public void pSetEventKeyVal(string key, string value)
	{
		Console.WriteLine("[analytics] " + key + " = " + value);
	}

	public void pSetEventStr(string name)
	{
		Console.WriteLine("[analytics] " + name);
	}
}
