// Stands in for the F4TexSharedMem library (Falcon 4's cockpit texture shared memory): it reads the
// PNG file FalconTexturesSharedMemoryArea that the Falcon stand-in (stubs/Falcon) writes in
// $FALCON_SHARED_MEMORY, else /dev/shm.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using F4SharedMem;

namespace F4TexSharedMem
{
	public class Reader : IDisposable
	{
		public const string AreaName = "FalconTexturesSharedMemoryArea";

		public bool IsDataAvailable
		{
			get { return File.Exists(SharedFolder.File(AreaName)); }
		}

		// A new Bitmap each time, decoded from the bytes in memory so the file is not held open.
		public Bitmap FullImage
		{
			get
			{
				byte[] data = SharedFolder.Read(AreaName);
				if (data == null || data.Length == 0)
					return null;
				try
				{
					using (MemoryStream ms = new MemoryStream(data))
					using (Bitmap decoded = new Bitmap(ms))
						return new Bitmap(decoded);
				}
				catch (ArgumentException)
				{
					return null;
				}
				catch (ExternalException)
				{
					return null;
				}
			}
		}

		public void Dispose()
		{
		}
	}
}
