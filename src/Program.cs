/*
 * Runs a TCP listener that accepts each incoming connection and closes it at once, optionally
 * logging the caller's address and local time, so a successful connect shows the host is alive.
 * Command-line flags set the port and logging before the endless accept loop starts.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace IsAlive {
	class Program {
		static int port = 42;
		static bool display_pinger = true;

		static void Main(string[] args) {
			int currentFlag = 0;
			foreach (var token in args) {
				var arg = token.ToLower();
				// A "-p" or "-d" token makes the next token its value, so "-p 8080 -d false" sets
				// both.
				switch (currentFlag) {
					case 1:
						try {
							// Parsing as ushort limits the port to 0–65535.
							port = ushort.Parse(arg);
						}
						catch (Exception e) when (e is FormatException || e is OverflowException) {
							Console.WriteLine("[FATAL ERROR] Port must be a number!");
							Exit();
						}
						break;
					case 2:
						// Any value but "true", in any letter case, turns logging off.
						display_pinger = arg.Equals("true");
						break;
				}
				switch (arg) {
					case "-p":
						currentFlag = 1;
						break;
					case "-d":
						currentFlag = 2;
						break;
					default:
						currentFlag = 0;
						break;
				}
			}
			Console.Title = string.Format("IsAlive Pinger : Port {0}", port);
			Console.Clear();
			var server_ = new TcpListener(IPAddress.Any, port); server_.Start();
			while (true) {
				var client_ = server_.AcceptTcpClient();
				if (display_pinger) {
					var timestamp_ = GetTimestamp(DateTime.Now);
					Console.WriteLine("[" + client_.Client.RemoteEndPoint.ToString().Split(':')[0] + "] - [" + timestamp_ + "] Ping request!");
				}
				client_.Close();
				client_.Dispose();
			}
		}

		static string GetTimestamp(DateTime value) {
			return value.ToString("dd.MM.yyyy : HH:mm:ss");
		}

		static void Exit() {
			Console.WriteLine("\nPRESS A BUTTON TO EXIT");
			Console.ReadKey(true);
			Environment.Exit(1);
		}
	}
}
