using System;
using System.Windows.Forms;

namespace SoftkeysWM {
	#region [Program Code]
	static class Program {
		/// <summary>
		/// The main entry point for the program.
		/// </summary>
		[MTAThread]
		static void Main() {
			// Runs until MainForm closes; its Closing handler restores the key mapping.
			Application.Run(new MainForm());
		}
	}
	#endregion
}
