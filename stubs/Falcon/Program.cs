// Stands in for Falcon 4 (the flight simulator): until stopped (Ctrl+C, SIGTERM, or a file "stop" in
// the folder) it writes, about ten times a second, the files that the F4SharedMem and
// F4TexSharedMem stand-ins read in $FALCON_SHARED_MEMORY (else /dev/shm): FalconSharedMemoryArea
// (a simple changing flight) and FalconTexturesSharedMemoryArea (a 1200x1200 cockpit texture PNG
// with two labelled panels). It removes both files when it ends.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using F4SharedMem;

namespace FalconStandIn
{
	internal static class Program
	{
		private const string DataName = "FalconSharedMemoryArea";
		private const string TextureName = "FalconTexturesSharedMemoryArea";

		private static readonly ManualResetEvent stopping = new ManualResetEvent(false);
		private static readonly object cleanupLock = new object();
		private static string folder;

		private static int Main(string[] args)
		{
			Console.WriteLine("Falcon stand-in started with: " + string.Join(" ", args));
			folder = Environment.GetEnvironmentVariable("FALCON_SHARED_MEMORY");
			if (string.IsNullOrEmpty(folder))
				folder = "/dev/shm";
			Directory.CreateDirectory(folder);
			string stopFile = Path.Combine(folder, "stop");
			File.Delete(stopFile);

			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stopping.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => { stopping.Set(); RemoveFiles(); };
			WaitHandle[] signals = UnixSignals();

			DateTime start = DateTime.UtcNow;
			DateTime last = start;
			FlightData fd = new FlightData();
			int frame = 0;
			byte[] texture = null;
			while (!stopping.WaitOne(0))
			{
				DateTime now = DateTime.UtcNow;
				Fly(fd, (now - start).TotalSeconds, (now - last).TotalSeconds);
				last = now;
				Write(DataName, fd.ToBytes());
				// PNG encoding is slow under Mono, so the texture is drawn anew twice a second.
				if (frame++ % 5 == 0)
					texture = Texture(fd, frame / 5);
				Write(TextureName, texture);
				if (File.Exists(stopFile))
				{
					File.Delete(stopFile);
					break;
				}
				foreach (WaitHandle h in signals)
					if (h.WaitOne(0))
						stopping.Set();
				int wait = 100 - (int)(DateTime.UtcNow - now).TotalMilliseconds;
				stopping.WaitOne(Math.Max(wait, 10));
			}
			RemoveFiles();
			Console.WriteLine("Falcon stand-in stopped.");
			return 0;
		}

		// A simple flight: speed, altitude and heading wander, the gear cycles, fuel burns.
		private static void Fly(FlightData fd, double t, double dt)
		{
			double alt = 10000 + 5000 * Math.Sin(t / 20);
			double heading = (t * 3) % 360;
			double yaw = heading * Math.PI / 180;
			fd.kias = (float)(300 + 100 * Math.Sin(t / 10));
			fd.vt = (float)(fd.kias * 1.6878 * (1 + alt / 60000));
			fd.mach = (float)(fd.vt / (1116 - alt * 0.004));
			fd.z = (float)-alt;
			fd.zDot = (float)(-5000 / 20.0 * Math.Cos(t / 20));
			fd.xDot = (float)(fd.vt * Math.Cos(yaw));
			fd.yDot = (float)(fd.vt * Math.Sin(yaw));
			fd.x += (float)(fd.xDot * dt);
			fd.y += (float)(fd.yDot * dt);
			fd.alpha = (float)(5 + 3 * Math.Sin(t / 5));
			fd.beta = (float)(0.5 * Math.Sin(t / 4));
			fd.gamma = (float)Math.Atan2(-fd.zDot, fd.vt);
			fd.pitch = (float)(fd.gamma + fd.alpha * Math.PI / 180);
			fd.roll = (float)(0.3 * Math.Sin(t / 8));
			fd.yaw = (float)yaw;
			fd.currentHeading = (float)heading;
			fd.desiredHeading = (float)((heading + 30) % 360);
			fd.gs = (float)(1 + 0.5 * Math.Sin(t / 3));
			fd.rpm = (float)(80 + 15 * Math.Sin(t / 7));
			fd.nozzlePos = fd.rpm > 90 ? 0.8f : 0.2f;
			fd.ftit = (float)(6 + fd.rpm / 40);
			fd.oilPressure = (float)(20 + fd.rpm / 2);
			fd.fuelFlow = (float)(2500 + 80 * (fd.rpm - 80));
			fd.internalFuel = (float)Math.Max(0, 7000 - t * 5);
			fd.externalFuel = (float)Math.Max(0, 3000 - t * 10);
			fd.epuFuel = 100;
			fd.speedBrake = (float)Math.Max(0, Math.Sin(t / 6));
			// Gear cycle of 40 s: down 10 s, raising 5 s, up 20 s, lowering 5 s.
			double c = t % 40;
			double gear = c < 10 ? 1 : c < 15 ? 1 - (c - 10) / 5 : c < 35 ? 0 : (c - 35) / 5;
			fd.gearPos = fd.NoseGearPos = fd.LeftGearPos = fd.RightGearPos = (float)gear;
			fd.lightBits = 1 << ((int)t % 32);
			fd.lightBits2 = 1 << ((int)(t / 2) % 32);
			fd.lightBits3 = (int)(t / 5) % 2 == 1 ? 1 : 0;
			fd.ChaffCount = 60 - (int)(t / 3) % 61;
			fd.FlareCount = 30 - (int)(t / 5) % 31;
		}

		private static byte[] Texture(FlightData fd, int count)
		{
			using (Bitmap bmp = new Bitmap(1200, 1200, PixelFormat.Format24bppRgb))
			using (Graphics g = Graphics.FromImage(bmp))
			using (Font big = new Font(FontFamily.GenericSansSerif, 48, FontStyle.Bold, GraphicsUnit.Pixel))
			using (Font small = new Font(FontFamily.GenericSansSerif, 36, GraphicsUnit.Pixel))
			using (SolidBrush left = new SolidBrush(Color.FromArgb(0, 0, 96)))
			using (SolidBrush right = new SolidBrush(Color.FromArgb(0, 80, 0)))
			using (MemoryStream ms = new MemoryStream())
			{
				g.Clear(Color.Black);
				g.FillRectangle(left, 0, 0, 600, 600);
				g.FillRectangle(right, 600, 0, 600, 600);
				g.DrawRectangle(Pens.White, 4, 4, 591, 591);
				g.DrawRectangle(Pens.White, 604, 4, 591, 591);
				g.DrawString("LEFT MFD", big, Brushes.White, 40, 40);
				g.DrawString("COUNT " + count, small, Brushes.White, 40, 200);
				g.DrawString("KIAS " + fd.kias.ToString("0"), small, Brushes.White, 40, 260);
				g.DrawString("RIGHT MFD", big, Brushes.White, 640, 40);
				g.DrawString("ALT " + (-fd.z).ToString("0"), small, Brushes.White, 640, 200);
				g.DrawString("HDG " + fd.currentHeading.ToString("000"), small, Brushes.White, 640, 260);
				bmp.Save(ms, ImageFormat.Png);
				return ms.ToArray();
			}
		}

		// Writes the file whole under a temporary name, then renames it into place.
		private static void Write(string name, byte[] data)
		{
			string file = Path.Combine(folder, name);
			string tmp = file + ".tmp";
			lock (cleanupLock)
			{
				if (stopping.WaitOne(0))
					return;
				File.WriteAllBytes(tmp, data);
				if (Environment.OSVersion.Platform == PlatformID.Unix)
				{
					if (rename(tmp, file) != 0)
						throw new IOException("rename " + tmp + " failed: " + Marshal.GetLastWin32Error());
				}
				else
				{
					File.Delete(file);
					File.Move(tmp, file);
				}
			}
		}

		private static void RemoveFiles()
		{
			lock (cleanupLock)
			{
				foreach (string name in new string[] { DataName, TextureName })
				{
					File.Delete(Path.Combine(folder, name));
					File.Delete(Path.Combine(folder, name + ".tmp"));
				}
			}
		}

		[DllImport("libc", EntryPoint = "rename", SetLastError = true)]
		private static extern int rename(string from, string to);

		// On Mono, SIGINT and SIGTERM as wait handles (Mono.Posix's UnixSignal), since Mono does not
		// run ProcessExit on SIGTERM nor CancelKeyPress without a terminal.
		private static WaitHandle[] UnixSignals()
		{
			const string posix = ", Mono.Posix, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
			Type signal = Type.GetType("Mono.Unix.UnixSignal" + posix);
			Type signum = Type.GetType("Mono.Unix.Native.Signum" + posix);
			if (signal == null || signum == null)
				return new WaitHandle[0];
			return new WaitHandle[]
			{
				(WaitHandle)Activator.CreateInstance(signal, Enum.Parse(signum, "SIGINT")),
				(WaitHandle)Activator.CreateInstance(signal, Enum.Parse(signum, "SIGTERM"))
			};
		}
	}
}
