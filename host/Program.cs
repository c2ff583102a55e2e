using System;

// The start: filled by the issue on the start (builds the Startup scene and runs the frame loop).
public static class Program
{
	public static int Main(string[] args)
	{
		Console.WriteLine("host: not yet written");
		return 0;
	}
}
