/// <summary>Starts the example's host with the billing stand-in set to answer every purchase paid.
/// Only the tests use it.</summary>
static class PaidHost
{
	static int Main(string[] args)
	{
		IABAndroid.answerPaidForTests = true;
		return Example.Program.Main(args);
	}
}
