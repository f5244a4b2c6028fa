// Stand-in of Utage's AdvCommandSendMessage: a scenario's SendMessage command: its name and arguments, and whether the scenario waits on it.
namespace Utage {
	public class AdvCommandSendMessage {
		public string Name;
		public string Arg2;
		public string Arg3;
		public string Arg4;
		public string Arg5;
		public string Arg6;
		public string Text;
		// While true the scenario holds here and the receiver gets OnWait each frame.
		public bool IsWait;
	}
}
