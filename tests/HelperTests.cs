/*
 * Calls two native helpers directly, with no window.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Xunit;

public class HelperTests
{
	[Fact]
	public unsafe void CountsEachOccurrenceOfASubstring()
	{
		IntPtr str = Marshal.StringToHGlobalAnsi("ALT-SPD-HDG"), sub = Marshal.StringToHGlobalAnsi("-");
		// A task with a 5-second wait makes a counting loop that never ends fail the test instead
		// of hanging it.
		Task<int> count = Task.Run(() => Module1.CountSubstrings((sbyte*)str, (sbyte*)sub));
		Assert.True(count.Wait(5000));
		Assert.Equal(2, count.Result);
	}

	[Fact]
	public void DistanceToAZeroLengthSegmentIsToItsPoint()
	{
		Assert.Equal(5.0, Module1.SegmentDistance(3, 4, 3, 8, 0, 0, 0, 0));
	}
}
