// Stand-in for the ad wrapper: it shows no ad and prints a line where one was asked for.
using System;

public class GBNHZshow
{
	public static GBNHZshow Instance { get; } = new GBNHZshow();

	public void ShowNow()
	{
		Console.WriteLine("[ad] an ad was asked for");
	}
}
