using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
	static class Frames
	{
		/// <summary>Runs frames until the condition holds, giving the loopback servers real time; false when the seconds run out first.</summary>
		public static bool Pump(Func<bool> condition, double seconds = 10)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition())
			{
				if (watch.Elapsed.TotalSeconds > seconds)
					return false;
				Engine.Frame();
				Thread.Sleep(1);
			}
			return true;
		}
	}
}
