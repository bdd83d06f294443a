/*
 * Runs Game.Main on scripted console input, checking that typed commands reach Level1 with score
 * 0, a 59-second clock after one second, a hidden cursor and a written save file.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void TheStartPlaysTypedCommandsFromTheMenuIntoTheLevel()
	{
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter shown = new StringWriter();
		Console.SetIn(new StringReader("click Start\nclick Time Mode\nclick \"Level 1\"\nwait 1\nshow\n"));
		Console.SetOut(shown);
		try { Game.Main(new string[0]); }
		finally { Console.SetIn(input); Console.SetOut(output); }
		string text = shown.ToString();
		Assert.Contains("scene: Level1", text);
		Assert.Contains("label: Score: 0", text);
		Assert.Contains("label: Time: 59", text);
		Assert.Contains("cursor: hidden", text);
		Assert.True(File.Exists(Path.Combine(dataPath, "SnowDayInfo.dat")));
	}
}
