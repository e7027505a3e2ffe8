// Stands in for the F4SharedMem library (Falcon 4's flight data shared memory): it reads the file
// FalconSharedMemoryArea that the Falcon stand-in (stubs/Falcon) writes in $FALCON_SHARED_MEMORY,
// else /dev/shm. The file holds FlightData's fields in order, 4 bytes each, little-endian.
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace F4SharedMem
{
	public enum FalconDataFormats
	{
		OpenFalcon = 0,
		BMS3 = 0,
		BMS2 = 1,
		AlliedForce = 2,
		BMS4 = 3,
		FreeFalcon5 = 4
	}

	public class FlightData
	{
		public float x;
		public float y;
		public float z;
		public float xDot;
		public float yDot;
		public float zDot;
		public float alpha;
		public float beta;
		public float gamma;
		public float pitch;
		public float roll;
		public float yaw;
		public float mach;
		public float kias;
		public float vt;
		public float gs;
		public float windOffset;
		public float nozzlePos;
		public float internalFuel;
		public float externalFuel;
		public float fuelFlow;
		public float rpm;
		public float ftit;
		public float gearPos;
		public float speedBrake;
		public float epuFuel;
		public float oilPressure;
		public int lightBits;
		public float headPitch;
		public float headRoll;
		public float headYaw;
		public int lightBits2;
		public int lightBits3;
		public float ChaffCount;
		public float FlareCount;
		public float NoseGearPos;
		public float LeftGearPos;
		public float RightGearPos;
		public float currentHeading;
		public float desiredHeading;

		// The fields in declaration order, each 4 bytes in the file.
		internal static readonly FieldInfo[] Fields = typeof(FlightData)
			.GetFields(BindingFlags.Public | BindingFlags.Instance)
			.OrderBy(f => f.MetadataToken).ToArray();

		internal static int Size { get { return Fields.Length * 4; } }

		internal static FlightData FromBytes(byte[] data)
		{
			if (data == null || data.Length < Size)
				return null;
			FlightData fd = new FlightData();
			for (int i = 0; i < Fields.Length; i++)
			{
				int raw = data[i * 4] | data[i * 4 + 1] << 8 | data[i * 4 + 2] << 16 | data[i * 4 + 3] << 24;
				if (Fields[i].FieldType == typeof(int))
					Fields[i].SetValue(fd, raw);
				else
					Fields[i].SetValue(fd, BitConverter.ToSingle(BitConverter.GetBytes(raw), 0));
			}
			return fd;
		}

		internal byte[] ToBytes()
		{
			byte[] data = new byte[Size];
			for (int i = 0; i < Fields.Length; i++)
			{
				object v = Fields[i].GetValue(this);
				int raw = v is int ? (int)v : BitConverter.ToInt32(BitConverter.GetBytes((float)v), 0);
				data[i * 4] = (byte)raw;
				data[i * 4 + 1] = (byte)(raw >> 8);
				data[i * 4 + 2] = (byte)(raw >> 16);
				data[i * 4 + 3] = (byte)(raw >> 24);
			}
			return data;
		}
	}

	internal static class SharedFolder
	{
		public static string Path
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("FALCON_SHARED_MEMORY");
				return string.IsNullOrEmpty(dir) ? "/dev/shm" : dir;
			}
		}

		public static string File(string name)
		{
			return System.IO.Path.Combine(Path, name);
		}

		// The whole file, or null when it is missing or cannot be read just now.
		public static byte[] Read(string name)
		{
			try
			{
				return System.IO.File.ReadAllBytes(File(name));
			}
			catch (IOException)
			{
				return null;
			}
			catch (UnauthorizedAccessException)
			{
				return null;
			}
		}
	}

	public class Reader : IDisposable
	{
		public const string AreaName = "FalconSharedMemoryArea";

		private readonly FalconDataFormats dataFormat;

		public Reader() : this(FalconDataFormats.BMS4)
		{
		}

		/// <summary>
		/// The format is only kept here. GetCurrentData below always reads the one FlightData
		/// layout, whereas F4SharedMem's Reader picks the structure to read by the format given.
		/// </summary>
		public Reader(FalconDataFormats dataFormat)
		{
			this.dataFormat = dataFormat;
		}

		public FalconDataFormats DataFormat
		{
			get { return dataFormat; }
		}

		public bool IsFalconRunning
		{
			get { return File.Exists(SharedFolder.File(AreaName)); }
		}

		public FlightData GetCurrentData()
		{
			return FlightData.FromBytes(SharedFolder.Read(AreaName));
		}

		/// <summary>
		/// Empty in this stub, since nothing stays open between calls. F4SharedMem's Reader
		/// releases its shared memory mapping on Dispose.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
