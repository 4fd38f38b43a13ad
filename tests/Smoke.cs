using Xunit;
public class Smoke { [Fact] public void Runs() { Program.Start(); } }
