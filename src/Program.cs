/*
 * Runs a Metronom form as the application's main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace MiniMetronom
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Metronom());
		}
	}
}
